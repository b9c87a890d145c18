// Stand-in for EasyREST: only imported by the game, so the namespace holds one empty type.
namespace EasyREST
{
    internal static class Imported { }
}
