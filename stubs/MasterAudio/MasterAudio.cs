// Stand-in for DarkTonic.MasterAudio: only imported by the game, so the namespace holds one empty type.
namespace DarkTonic.MasterAudio
{
    internal static class Imported { }
}
