using UnityEngine;

public static class SudoAccess
{
    // the sudo password check: the right password records the sudo state
    public static bool CheckPassword(string password)
    {
        if (password != "unityos")
            return false;
        // Kept in PlayerPrefs, so it outlives restarts; an unset key reads 0.
        PlayerPrefs.SetInt("sudo", 1);
        return true;
    }

    // whether the terminal's user is sudo
    public static bool IsGranted()
    {
        return PlayerPrefs.GetInt("sudo") == 1;
    }
}
