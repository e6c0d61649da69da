/*
 * Holds the keyboard keys a character reads for each direction and for Space; any key left unset
 * stays Keys.None.
 */
using Microsoft.Xna.Framework.Input;

namespace spread_love
{
    //Class for Player Input
    public class Input
    {
        public Keys Up { get; set; }
        public Keys Down { get; set; }
        public Keys Left { get; set; }
        public Keys Right { get; set; }
        public Keys Space { get; set; }
    }
}
