// Stand-in for the Steamworks.NET plugin: the event sent when the Steam overlay opens or closes.
namespace Steamworks
{
    public struct GameOverlayActivated_t
    {
        /// <summary>Nonzero while the overlay is open.</summary>
        public byte m_bActive;
    }
}
