using UnityEngine;

/// <summary>
/// typePlane holds one type per face, indexed by the faceSide name minus one; Check9more rewrites
/// entries to match each face's rotation.
/// </summary>
public class CubeInfo : MonoBehaviour {
	// 0 - kelias; 
	// 1 - sienele;
	// 2 - dalis kvadrato kuris is 1 arba i 1 nera lygus;
	// 3 - kelias ir dalis kvadrato kuris is 1 ar i 1 nera lygus;
	// 4 - dalis kvadrato kuris is 1 arba i 1 nera lygus ir siena;
	// 5 - sg+d+s;
	// 6 - skardis;
	// 7 - L sg+sk;
	// 8 - L sk+d;
	// 9 - L d+sg;
	// 10 - U sk+d+sg;
	// 11 - Skardis kelias;
	// 12 - L sg+sk;
	// 13 - L sk+d;
	// 14 - L d+sg;
	// 15 - U sk+d+sg;
	// 16 - virsune, -1 - apatine daugiakampio puse, -2 - virsutine, -3 - desine, -4 - kaire
	public short[] typePlane = new short[6];
	// apatine, viršutinė, dešinė, kairė
	public short[] colorPlane = new short[6];
}
