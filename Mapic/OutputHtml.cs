/*
 * Fills an HTML template (skinFile) by replacing bracketed markers with the title, the memo and
 * the file names of map images saved beside the output file. Both files are read and written in
 * code page 932 (Shift_JIS). It returns false when the skin is missing or any step throws, and
 * true once the page is written.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace Mapic {
	public static class OutputHtml {
		const string MAP_TITLE = "[MapTitle]";
		const string MAP_IMAGE = "[MapImage]";	//PNGと同じ
		const string MAP_IMAGE_JPG = "[MapImage:JPG]";
		const string MAP_IMAGE_PNG = "[MapImage:PNG]";
		const string MAP_IMAGE_BMP = "[MapImage:BMP]";
		const string MAP_MEMO = "[MapMemo]";
		const string MAP_MEMO_RAW = "[MapMemoRaw]";

		public static bool Output(
			string skinFile,		//ベースとなるfile
			string outputFile,		//出力するファイル
			string title,
			Bitmap image,
			string memo
			) {
			try {
				if (!File.Exists(skinFile)) {
					return false;
				}
				// Image paths reuse the output path with a new extension, so maps/a.html gives
				// maps/a.png. Only the file name goes into the page, so the link resolves next to
				// the HTML.
				string tar1 = Path.ChangeExtension(outputFile, ".png");
				string tar2 = Path.ChangeExtension(outputFile, ".jpg");
				string tar3 = Path.ChangeExtension(outputFile, ".bmp");

				
				// Only CRLF pairs become breaks: "a\r\nb" turns into "a<br />\r\nb". [MapMemoRaw]
				// receives the memo unchanged.
				string m_memo = memo.Replace("\r\n", "<br />\r\n");
				string m_htmltext = File.ReadAllText(skinFile, Encoding.GetEncoding(932));
				if (m_htmltext.Contains(MAP_TITLE)) {
					m_htmltext = m_htmltext.Replace(MAP_TITLE, title);
				}
				// [MapImage] and [MapImage:PNG] both name the same PNG, and this flag keeps it
				// from being saved twice when both appear.
				bool flag_imgout = false;
				if (m_htmltext.Contains(MAP_IMAGE)) {
					//imageをファイル出力する
					image.Save(tar1, ImageFormat.Png);
					flag_imgout = true;
					m_htmltext = m_htmltext.Replace(MAP_IMAGE, Path.GetFileName(tar1));
				}
				if (m_htmltext.Contains(MAP_IMAGE_BMP)) {
					//imageをファイル出力する
					image.Save(tar3, ImageFormat.Bmp);
					m_htmltext = m_htmltext.Replace(MAP_IMAGE_BMP, Path.GetFileName(tar3));
				}
				if (m_htmltext.Contains(MAP_IMAGE_JPG)) {
					//imageをファイル出力する
					image.Save(tar2, ImageFormat.Jpeg);
					m_htmltext = m_htmltext.Replace(MAP_IMAGE_JPG, Path.GetFileName(tar2));
				}
				if (m_htmltext.Contains(MAP_IMAGE_PNG)) {
					//imageをファイル出力する
					if (!flag_imgout) {
						image.Save(tar1, ImageFormat.Png);
						flag_imgout = true;
					}
					m_htmltext = m_htmltext.Replace(MAP_IMAGE_PNG, Path.GetFileName(tar1));
				}
				if (m_htmltext.Contains(MAP_MEMO)) {
					m_htmltext = m_htmltext.Replace(MAP_MEMO, m_memo);
				}
				if (m_htmltext.Contains(MAP_MEMO_RAW)) {
					m_htmltext = m_htmltext.Replace(MAP_MEMO_RAW, memo);
				}
				//テキスト出力処理
				using (FileStream fs = new FileStream(outputFile, FileMode.Create, FileAccess.Write)) {
					using (StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(932))) {
						sw.Write(m_htmltext);
						sw.Close();
						fs.Close();
					}
				}
				return true;
			} catch (Exception) {
				return false;
			}
		}
	}
}
