using UnityEngine;

public static class 갛
{
    // the sudo password check: the right password records the sudo state
    public static bool 갂각(string password)
    {
        if (password != "unityos")
            return false;
        PlayerPrefs.SetInt("sudo", 1);
        return true;
    }

    // whether the terminal's user is sudo
    public static bool 갂가()
    {
        return PlayerPrefs.GetInt("sudo") == 1;
    }
}
