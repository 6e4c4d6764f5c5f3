/*
 * Tracks which avatars a player owns and which one is selected, storing both in PlayerPrefs under
 * keys that begin with the per-user id string read from PlayerPrefs. Ownership is a key made of
 * the ownership prefix plus the avatar name, and the selection is a separate string key. The
 * default avatar counts as owned without any key, so a new player falls back to it and can always
 * select it.
 */
using UnityEngine;

public class AvatarManager
{
    private readonly string _defaultAvatar      = "kurczak";
    private readonly string _avatarPrefix       = "avatar_taken_";

    private readonly string _currentAvatar      = "current_avatar";

    public AvatarManager()
    {
    }

    public string GetCurrentAvatar()
    {
        if (!PlayerPrefs.HasKey(PlayerPrefs.GetString("TencentUserID") + _currentAvatar))
            return _defaultAvatar;
        return PlayerPrefs.GetString(PlayerPrefs.GetString("TencentUserID") + _currentAvatar);
    }

    public bool SetCurrentAvatar(string avatar)
    {
        if (!IsAvatarBought(avatar))
            return false;
        PlayerPrefs.SetString(PlayerPrefs.GetString("TencentUserID") + _currentAvatar, avatar);
        return true;
    }

    public bool IsAvatarBought(string avatar)
    {
        return (avatar == _defaultAvatar || PlayerPrefs.HasKey(PlayerPrefs.GetString("TencentUserID") + _avatarPrefix + avatar));
    }

    public void BuyAvatar(string avatar)
    {
        // Buying and unlocking write the same key, and IsAvatarBought checks only that the key
        // exists, never its value.
        PlayerPrefs.SetInt(PlayerPrefs.GetString("TencentUserID") + _avatarPrefix + avatar, 1);
    }

    public void UnlockAvatar(string avatar)
    {
        PlayerPrefs.SetInt(PlayerPrefs.GetString("TencentUserID") + _avatarPrefix + avatar, 1);
    }
}
