using UnityEngine;

/// <summary>
/// A cop on foot, the gunman whose Shooting aims its GunControl. Hit and killed as a walker; the
/// gun goes with it.
/// </summary>
public class WalkerCop : Walker {
}
