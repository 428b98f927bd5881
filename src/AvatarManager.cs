using UnityEngine;

/// <summary>
/// The player avatars' sprites.
/// </summary>
public class AvatarManager : Singleton<AvatarManager>
{
    /// <summary>The sprites of gender 0 and of gender 1, by avatar index.</summary>
    public Sprite[] male, female;

    public Sprite GetAvatar(int avatar, int gender)
    {
        return (gender == 0 ? male : female)[avatar];
    }
}
