using UnityEngine;
using UnityEngine.UI;

namespace Meldalix.WonderChildren.View
{
	public class ProgressView : MonoBehaviour
	{
		/// <summary>
		/// One image a level, filled to that level's progress.
		/// </summary>
		public Image[] levelImages;

		public void Setup(CharacterData character)
		{
			for (int i = 0; i < levelImages.Length; i++)
			{
				levelImages[i].fillAmount = character.levelProgress[i].GetProgress();
			}
		}
	}
}
