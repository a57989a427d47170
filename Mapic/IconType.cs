namespace Mapic {
	/// <summary>
	/// イベント情報を表します
	/// </summary>
	public enum IconType {
		/// <summary>
		/// Area is 0, so an unset IconType reads as Area.
		/// </summary>
		Area = 0,
		Trap = 1,
	}
}
