// Stand-in for MiniJSON: only imported by the game, so the namespace holds one empty type.
namespace MiniJSON
{
    internal static class Imported { }
}
