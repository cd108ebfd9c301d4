using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, played through the example's scene and GameController's handlers.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void NewGameGivesThirtyNineSolvedCellsAndStartsTheTimer()
    {
        Program.Start(Game);
        // The new-game button only opens the difficulty popup; button 3 is Easy, per the "[3
        // Easy]" label in Program.Screen.
        Press("OnNewGameButtonPressed");
        Assert.Equal("Select Difficulty", Game.PopupText.text);
        Press("PopupButtonPress 3");
        Assert.False(Game.PopupWindow.activeSelf);
        int given = 0;
        // Every shown digit must match the stored solution, so this counts given cells and proves
        // none of them is wrong.
        for (int i = 0; i < 81; i++)
        {
            if (Cell(i / 9, i % 9).text != string.Empty)
            {
                Assert.Equal(Solution(i / 9, i % 9).ToString(), Cell(i / 9, i % 9).text);
                given++;
            }
        }
        Assert.Equal(39, given);
        // "wait 1" runs 10 frames, and Execute adds one more, so 1.1 s passes and the timer shows
        // whole seconds, 00:01.
        Press("wait 1");
        Assert.Equal("Time: 00:01", Game.Timer.text);
    }

    [Theory]
    [InlineData(1, "Continue")]
    [InlineData(0, "Watch Ad")]
    public void ContinueAfterGameOverReopensTheBoardWithAMinutePenalty(int noAds, string continueButton)
    {
        PlayerPrefs.SetInt("NoAds", noAds);
        StartGame(3);
        int[] cell = EmptyCell();
        for (int i = 0; i < 3; i++)
        {
            // Solution % 9 + 1 is never the right digit: 9 gives 1, 4 gives 5. Starting from two
            // mistakes remaining, the third wrong entry ends the game.
            Enter(cell[0], cell[1], Solution(cell[0], cell[1]) % 9 + 1);
        }
        Assert.StartsWith("<b>Game Over!</b>", Game.PopupText.text);
        Assert.Equal(continueButton, Game.PopupButtonLeftText.text);
        Press("PopupButtonPress 1");
        Assert.False(Game.PopupWindow.activeSelf);
        Press("BoardButtons " + (1000 + cell[0] * 10 + cell[1]));
        Assert.True(Game.NumberSelect.activeSelf);
        // "wait 2" is 21 frames, 2.1 s, so a minutes field of 01 shows the continue added at least
        // a minute; only the prefix is checked, leaving the seconds free.
        Press("wait 2");
        Assert.StartsWith("Time: 01:", Game.Timer.text);
    }

    [Fact]
    public void LaunchHidesThePanelsSignsInAndCountsTimePlayed()
    {
        // Set before Start, so the launch sees five completed games; the asserts below pin that
        // this unlocks achievements 01 and 02 but not 03.
        PlayerPrefs.SetInt("GamesCompleted", 5);
        Program.Start(Game);
        Assert.False(Game.PopupWindow.activeSelf);
        Assert.False(Game.NumberSelect.activeSelf);
        Assert.False(Game.VictoryObject.activeSelf);
        Assert.False(Game.PictureCollectionObject.activeSelf);
        Assert.Equal("Help\nDisabled", Game.HelpHighlightsButtonText.text);
        Assert.Contains("Admob: banner shown", Output.ToString());
        Assert.True(Social.localUser.authenticated);
        Assert.Contains("achievement 01 unlocked", Output.ToString());
        Assert.Contains("achievement 02 unlocked", Output.ToString());
        Assert.DoesNotContain("achievement 03 unlocked", Output.ToString());
        Press("wait 1");
        // TimePlayed reads 1 after 1.1 s of frames.
        Assert.Equal(1, PlayerPrefs.GetInt("TimePlayed"));
    }

    [Fact]
    public void FillingCellsCountsMistakesUntilGameOver()
    {
        StartGame(3);
        Assert.Equal("Mistakes Remaining: 2", Game.MistakesRemainingText.text);
        int[] cell = EmptyCell();
        int digit = Solution(cell[0], cell[1]);
        Press("BoardButtons " + (1000 + cell[0] * 10 + cell[1]));
        Assert.True(Game.NumberSelect.activeSelf);
        Press("CloseNumberSelect");
        Assert.False(Game.NumberSelect.activeSelf);
        // BottomNumberButtonsX is indexed from 0, so digit 1 uses slot 0; its X stays hidden while
        // cells of that digit remain unplaced.
        Assert.False(Game.BottomNumberButtonsX[digit - 1].activeSelf);
        Enter(cell[0], cell[1], digit);
        Assert.Equal(digit.ToString(), Cell(cell[0], cell[1]).text);
        Assert.False(Game.NumberSelect.activeSelf);
        // Places every remaining cell of the same digit correctly, so all nine are on the board
        // before the X is checked.
        for (int i = 0; i < 81; i++)
        {
            if (Cell(i / 9, i % 9).text == string.Empty && Solution(i / 9, i % 9) == digit)
            {
                Enter(i / 9, i % 9, digit);
            }
        }
        Assert.True(Game.BottomNumberButtonsX[digit - 1].activeSelf);

        cell = EmptyCell();
        int wrong = Solution(cell[0], cell[1]) % 9 + 1;
        Enter(cell[0], cell[1], wrong);
        // Each wrong entry lowers the count by one: 2, then 1, then 0, and a third mistake at 0
        // ends the game.
        Assert.Equal("Mistakes Remaining: 1", Game.MistakesRemainingText.text);
        Enter(cell[0], cell[1], wrong);
        Assert.Equal("Mistakes Remaining: 0", Game.MistakesRemainingText.text);
        Enter(cell[0], cell[1], wrong);
        Assert.StartsWith("<b>Game Over!</b>", Game.PopupText.text);
        // After game over, pressing a cell must no longer open the number picker.
        Press("BoardButtons " + (1000 + cell[0] * 10 + cell[1]));
        Assert.False(Game.NumberSelect.activeSelf);
    }

    [Fact]
    public void WinningUnlocksThePictureAndReportsTheScore()
    {
        StartGame(3);
        // Fills every empty cell with its solution in row order, so the last entry completes the
        // board.
        for (int i = 0; i < 81; i++)
        {
            if (Cell(i / 9, i % 9).text == string.Empty)
            {
                Enter(i / 9, i % 9, Solution(i / 9, i % 9));
            }
        }
        Assert.True(Game.VictoryObject.activeSelf);
        Press("wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("GamesCompleted"));
        // Program names each sprite by its index, and the key pads it to two digits: picture 7
        // gives "Image07", picture 150 gives "Image150".
        Assert.Equal(1, PlayerPrefs.GetInt("Image" + Game.Background.sprite.name.PadLeft(2, '0')));
        Assert.Contains("achievement 01 unlocked", Output.ToString());
        Assert.Contains("achievement 08 unlocked", Output.ToString());
        // Parses "Time: mm:ss" into seconds: "Time: 02:05" gives 125, so the expected score is
        // 125000 on leaderboard_easy, the Easy board's id.
        string[] time = Game.Timer.text.Substring("Time: ".Length).Split(':');
        int seconds = int.Parse(time[0]) * 60 + int.Parse(time[1]);
        Assert.Contains("Social: score " + seconds * 1000 + " reported to leaderboard_easy", Output.ToString());
        Assert.True(Game.VictoryObject.activeSelf);
        // 41 more frames, 4.1 s, after which the victory banner is hidden and the start button is
        // back.
        Press("wait 4");
        Assert.False(Game.VictoryObject.activeSelf);
        Assert.True(Game.StartGameButton.activeSelf);
    }

    [Fact]
    public void PressingADigitHighlightsItsCellsAndTheirLines()
    {
        StartGame(3);
        string digit = null;
        // Takes the first given digit in row order; the loop relies on the puzzle showing at least
        // one.
        for (int i = 0; digit == null; i++)
        {
            if (Cell(i / 9, i % 9).text != string.Empty)
            {
                digit = Cell(i / 9, i % 9).text;
            }
        }
        Press("BottomNumberButtonPress " + digit);
        for (int i = 0; i < 81; i++)
        {
            bool lit = false;
            for (int k = 0; k < 81; k++)
            {
                // k / 27 is the band of three rows and k % 9 / 3 the band of three columns, so k =
                // 40 (row 4, column 4) gives 1 and 1, the centre box. A cell is lit when it shares
                // a row, column or box with any cell showing the digit.
                if (Cell(k / 9, k % 9).text == digit && (k / 9 == i / 9 || k % 9 == i % 9 || (k / 27 == i / 27 && k % 9 / 3 == i % 9 / 3)))
                {
                    lit = true;
                }
            }
            // The Highlight child is on only where the digit itself is shown, while the HR overlay
            // is on wherever the cell is lit.
            Assert.Equal(Cell(i / 9, i % 9).text == digit, Cell(i / 9, i % 9).transform.Find("Highlight").gameObject.activeSelf);
            Assert.Equal(lit, Overlay(i / 9, i % 9).activeSelf);
        }
        Press("BottomNumberButtonRelease " + digit);
        for (int i = 0; i < 81; i++)
        {
            Assert.False(Cell(i / 9, i % 9).transform.Find("Highlight").gameObject.activeSelf);
            Assert.False(Overlay(i / 9, i % 9).activeSelf);
        }
    }

    [Fact]
    public void HelpIsOfferedForAnAdAndFreeWithoutAds()
    {
        Program.Start(Game);
        // One extra frame on the menu, so the hidden help button is checked after an Update.
        Program.RunFrame(Game);
        Assert.False(Game.HelpHighlightsButtonObject.activeSelf);
        Press("OnNewGameButtonPressed");
        Press("PopupButtonPress 3");
        Assert.True(Game.HelpHighlightsButtonObject.activeSelf);
        Press("HelpHighlightsButton");
        Assert.Equal("Watch an Ad to Enable Help for this game?", Game.PopupText.text);
        Press("PopupButtonPress 1");
        Assert.Equal("Help\nEnabled", Game.HelpHighlightsButtonText.text);
        // Once help is paid for this game, further presses toggle it with no popup.
        Press("HelpHighlightsButton");
        Assert.Equal("Help\nDisabled", Game.HelpHighlightsButtonText.text);
        Press("HelpHighlightsButton");
        Assert.Equal("Help\nEnabled", Game.HelpHighlightsButtonText.text);
        Assert.False(Game.PopupWindow.activeSelf);

        // With NoAds set, a new game's first help press enables help and opens no popup.
        PlayerPrefs.SetInt("NoAds", 1);
        Press("OnNewGameButtonPressed");
        Press("PopupButtonPress 3");
        Press("HelpHighlightsButton");
        Assert.Equal("Help\nEnabled", Game.HelpHighlightsButtonText.text);
        Assert.False(Game.PopupWindow.activeSelf);
    }

    [Fact]
    public void PictureCollectionPagesThroughThePicturesAndStartsAGameOnOne()
    {
        // Pages hold 12 pictures each, so page 13 holds pictures 144 to 155 and picture 150 sits
        // in slot 150 − 144 = 6; slot 5 (picture 149) stays locked.
        PlayerPrefs.SetInt("Image150", 1);
        Program.Start(Game);
        Press("ButtonPictureCollection");
        Assert.Equal("Page 1", Game.PictureCollectionPageText.text);
        Assert.False(Game.PictureCollectionArrowLeft.activeSelf);
        for (int i = 0; i < 12; i++)
        {
            // Twelve presses move from page 1 to page 13, the last of 156 / 12 = 13, where the
            // right arrow hides.
            Press("PictureCollectionRight");
        }
        Assert.Equal("Page 13", Game.PictureCollectionPageText.text);
        Assert.Equal("144", Game.PictureCollectionPageImages[0].sprite.name);
        Assert.Equal("155", Game.PictureCollectionPageImages[11].sprite.name);
        Assert.False(Game.PictureCollectionArrowRight.activeSelf);
        Assert.True(Game.PictureCollectionLocks[5].activeSelf);
        Assert.False(Game.PictureCollectionLocks[6].activeSelf);
        // Starts a game on slot 6 of the shown page, which is picture 150, and opens the
        // difficulty popup.
        Press("PictureCollectionStartGame 6");
        Assert.False(Game.PictureCollectionObject.activeSelf);
        Assert.Equal("150", Game.Background.sprite.name);
        Assert.Equal("Select Difficulty", Game.PopupText.text);
    }

    [Fact]
    public void SeeingThePictureHidesAndShowsTheBoard()
    {
        StartGame(3);
        Press("CompletedPictureButtonPress");
        Assert.False(Game.Timer.gameObject.activeSelf);
        Assert.False(Game.MistakesRemainingText.gameObject.activeSelf);
        // Both the last InputField and its R cell must hide, so the check covers cell (8, 8) and
        // R9[8].
        Assert.False(Cell(8, 8).gameObject.activeSelf);
        Assert.False(Game.R9[8].activeSelf);
        Press("CompletedPictureButtonPress");
        Assert.True(Game.Timer.gameObject.activeSelf);
        Assert.True(Game.MistakesRemainingText.gameObject.activeSelf);
        Assert.True(Cell(8, 8).gameObject.activeSelf);
        Assert.True(Game.R9[8].activeSelf);
    }

    [Fact]
    public void SolveFillsTheSolutionAndStopsTheTimer()
    {
        StartGame(3);
        Press("OnSolveButtonPressed");
        for (int i = 0; i < 81; i++)
        {
            Assert.Equal(Solution(i / 9, i % 9).ToString(), Cell(i / 9, i % 9).text);
        }
        // The timer text must be unchanged after 2.1 s more of frames.
        string time = Game.Timer.text;
        Press("wait 2");
        Assert.Equal(time, Game.Timer.text);
    }

    [Fact]
    public void RemoveAdsFailsUnpaidAndHidesTheAdsOncePaid()
    {
        Program.Start(Game);
        Press("NoAdsButton");
        Assert.Equal(0, PlayerPrefs.GetInt("NoAds"));
        Assert.True(Game.NoAdsButtons.activeSelf);
        // Setting the key directly, as a paid purchase would, must hide the buttons and the banner
        // within the next 11 frames.
        PlayerPrefs.SetInt("NoAds", 1);
        Press("wait 1");
        Assert.False(Game.NoAdsButtons.activeSelf);
        Assert.Contains("Admob: banner hidden", Output.ToString());
    }

    [Fact]
    public void EscapeAsksBeforeQuitting()
    {
        Program.Start(Game);
        // Escape is held for just the one frame of this line, since Execute clears the held keys
        // afterwards.
        Press("Escape");
        Assert.Equal("Are you sure you want to quit?", Game.PopupText.text);
        Assert.Contains("Google Play: cloud save written", Output.ToString());
        // Button 2 closes the popup without quitting; on a second Escape, button 1 calls
        // Application.Quit.
        Press("PopupButtonPress 2");
        Assert.False(Game.PopupWindow.activeSelf);
        Assert.False(Application.QuitCalled);
        Press("Escape");
        Press("PopupButtonPress 1");
        Assert.True(Application.QuitCalled);
    }

    [Fact]
    public void LoadSavedDataReadsTheCloudSaveOrSignsIn()
    {
        Program.Start(Game);
        // Calls the public Popup method with 2 as its argument.
        Press("Popup 2");
        Press("PopupButtonPress 1");
        Assert.StartsWith("Reading Save State Data", Game.PopupText.text);
        // ReadSave waits 1 s; the press's own frame leaves 0.9 s, and the nine frames that follow
        // bring it to zero within this wait.
        Press("wait 1");
        Assert.Equal("Most current data recorded for the account is already loaded.", Game.PopupText.text);
        Press("PopupButtonPress 0");
        Assert.False(Game.PopupWindow.activeSelf);

        Social.localUser.authenticated = false;
        Press("Popup 2");
        Press("PopupButtonPress 1");
        Assert.StartsWith("Successfully Connected To Google.", Game.PopupText.text);
    }

    [Fact]
    public void LeaderboardAndAchievementButtonsShowTheirUI()
    {
        Program.Start(Game);
        Press("LeaderboardButton");
        Assert.Contains("leaderboard UI shown", Output.ToString());
        Press("AchievementButton");
        Assert.Contains("achievements UI shown", Output.ToString());
    }
}
