/// <summary>
/// Six kinds; Level gives Secret and SyrirelAd their own level.
/// </summary>
public enum SceneType
{
	Usual,
	Prize,
	Sticker,
	Custom,
	Secret,
	SyrirelAd
}
