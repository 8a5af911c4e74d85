/*
 * Holds where a lobby banner was touched and the bounds of the touched zone.
 */
using Evtero;

namespace BRITEVEX.Arena.Arena.Banner.View
{
    public class LobbyBannerClickData
    {
        public Point TouchPoint;
        public Rectangle TouchZoneRectangle;
    }
}
