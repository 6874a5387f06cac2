// Stand-in for the Xft weapon trail effect (Xft.XWeaponTrail): only an on/off flag, its changes logged.
using UnityEngine;

namespace Xft
{
	public class XWeaponTrail : MonoBehaviour
	{
		public bool isActive { get; private set; }

		public void Activate()
		{
			if (!isActive)
			{
				Debug.Log("XWeaponTrail: on");
			}
			isActive = true;
		}

		public void Deactivate()
		{
			if (isActive)
			{
				Debug.Log("XWeaponTrail: off");
			}
			isActive = false;
		}
	}
}
