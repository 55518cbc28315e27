// Stand-in of the AR marker tracker's trackable event handler, which is not rebuilt here: the
// tracker's part is ReportTracking, called as a camera would find or lose the marker.
using UnityEngine;

namespace Vuforia
{
	public class DefaultTrackableEventHandler : MonoBehaviour
	{
		public void ReportTracking(bool found)
		{
			if (found)
			{
				OnTrackingFound();
			}
			else
			{
				OnTrackingLost();
			}
		}

		protected virtual void OnTrackingFound()
		{
			ShowRenderers(true);
		}

		protected virtual void OnTrackingLost()
		{
			ShowRenderers(false);
		}

		void ShowRenderers(bool show)
		{
			foreach (Renderer renderer in GetComponentsInChildren<Renderer>())
			{
				renderer.enabled = show;
			}
		}
	}
}
