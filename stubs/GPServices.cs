// Stand-in for Google Play Games: no account or server is reached. Sign-in always succeeds for the
// local user, achievements, scores, the UI and the cloud save are printed lines, and a cloud save
// read finishes one second later.
using System;
using System.Collections;
using UnityEngine;

public class GPServices : MonoBehaviour
{
    /// <summary>
    /// Set by the scene, which also hands it the game's GameController.
    /// </summary>
    public static GPServices Instance;
    public GameController Game;

    public string Leaderboard01 = "leaderboard_easy";
    public string Leaderboard02 = "leaderboard_medium";
    public string Leaderboard03 = "leaderboard_hard";

    public void ConnectGooglePlayServices()
    {
        SignIn();
    }

    public void SignIn()
    {
        Console.WriteLine("Google Play: signed in");
        // Sets the flag directly; in Unity localUser.authenticated is read-only and turns true
        // only through Authenticate.
        Social.localUser.authenticated = true;
    }

    public void ShowGPLeaderboardUI()
    {
        Console.WriteLine("Google Play: leaderboard UI shown");
    }

    public void ShowGPAchievmentUI()
    {
        Console.WriteLine("Google Play: achievements UI shown");
    }

    public void OpenSave(bool saving)
    {
        if (saving)
        {
            Console.WriteLine("Google Play: cloud save written");
        }
        else
        {
            Console.WriteLine("Google Play: reading cloud save");
            StartCoroutine("ReadSave");
        }
    }

    private IEnumerator ReadSave()
    {
        yield return new WaitForSeconds(1.0f);
        Console.WriteLine("Google Play: cloud save read");
        Game.SaveStateChecked = true;
    }

    private void Unlock(string achievement)
    {
        Console.WriteLine("Google Play: achievement " + achievement + " unlocked");
    }

    public void Achievement01Void()
    {
        Unlock("01");
    }

    public void Achievement02Void()
    {
        Unlock("02");
    }

    public void Achievement03Void()
    {
        Unlock("03");
    }

    public void Achievement04Void()
    {
        Unlock("04");
    }

    public void Achievement05Void()
    {
        Unlock("05");
    }

    public void Achievement06Void()
    {
        Unlock("06");
    }

    public void Achievement07Void()
    {
        Unlock("07");
    }

    public void Achievement08Void()
    {
        Unlock("08");
    }

    public void Achievement09Void()
    {
        Unlock("09");
    }

    public void Achievement10Void()
    {
        Unlock("10");
    }

    public void Achievement11Void()
    {
        Unlock("11");
    }

    public void Achievement12Void()
    {
        Unlock("12");
    }

    public void Achievement13Void()
    {
        Unlock("13");
    }

    public void Achievement14Void()
    {
        Unlock("14");
    }

    public void Achievement15Void()
    {
        Unlock("15");
    }

    public void Achievement16Void()
    {
        Unlock("16");
    }
}
