// Stand-ins for small outside packages: RandomchaosLtd.SAUIM (a soft-mask UI renderer effect, does
// nothing here), DG.Tweening and UnityEngine.U2D (only imported; the namespaces exist), and Google2u
// (the data-sheet plugin's two interfaces).
using UnityEngine;

namespace RandomchaosLtd.SAUIM
{
	public class SoftMaskScript : MonoBehaviour
	{
		public bool CascadeToALLChildren;
		public void SetSAM(Transform p_transform) { }
	}
}

namespace DG.Tweening
{
	public static class DOTween { }
}

namespace UnityEngine.U2D
{
	public class SpriteAtlas : Object { }
}

namespace Google2u
{
	public interface IGoogle2uRow { string GetStringData(string colID); }
	public interface IGoogle2uDB { IGoogle2uRow GetGenRow(string rowString); }
}
