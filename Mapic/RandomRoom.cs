/*
 * Empty class whose only member is a parameterless constructor with no body.
 */
namespace Mapic
{
    class RandomRoom
    {
        public RandomRoom() {

        }
    }
}
