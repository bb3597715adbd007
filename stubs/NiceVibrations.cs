// Stand-in for the MoreMountains NiceVibrations asset package: player.cs names the namespace and uses
// nothing from it. A namespace with no type is not compiled, so it holds one empty internal class.
namespace MoreMountains.NiceVibrations
{
    internal static class Empty { }
}
