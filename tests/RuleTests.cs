/*
 * Checks game rules through the shared test harness by pressing named handlers with arguments and
 * then reading cell texts, popup state and logged output. Each test starts the game first, either
 * with Program.Start or with StartGame and a difficulty button.
 */
using System.Linq;
using Xunit;

/// <summary>
/// The rules the jobs rest on: board button codes, the given cells of each difficulty and what each
/// dialog's buttons do.
/// </summary>
public class RuleTests : GameTest
{
    [Theory]
    [InlineData(1057, 5, 7)]
    [InlineData(1000, 0, 0)]
    [InlineData(1088, 8, 8)]
    public void BoardButtonCodeNamesRowThenColumn(int code, int row, int column)
    {
        Program.Start(Game);
        Press("OnNewGameButtonPressed");
        // The code is 1000 plus ten times the row plus the column, so 1057 picks row 5, column 7.
        Press("BoardButtons " + code);
        // Entering that cell's solved digit must leave it the only non-empty cell of the 81.
        Press("NumberSelectButton " + Solution(row, column));
        for (int i = 0; i < 81; i++)
        {
            Assert.Equal(i == row * 9 + column, Cell(i / 9, i % 9).text != string.Empty);
        }
    }

    [Theory]
    [InlineData(3, new[] { 7, 5, 5, 5, 5, 3, 3, 3, 3 })]
    [InlineData(4, new[] { 5, 4, 4, 3, 3, 3, 3, 2, 2 })]
    [InlineData(5, new[] { 4, 4, 3, 3, 3, 3, 2, 2, 2 })]
    public void EachDifficultyGivesItsCountOfCellsInEveryBox(int difficultyButton, int[] givenPerBox)
    {
        StartGame(difficultyButton);
        int[] counts = new int[9];
        for (int i = 0; i < 81; i++)
        {
            if (Cell(i / 9, i % 9).text != string.Empty)
            {
                // i/27 is the band of three rows and i%9/3 the column stack, so i=40 (row 4,
                // column 4) counts toward box 1*3+1=4.
                counts[i / 27 * 3 + i % 9 / 3]++;
            }
        }
        // Sorting compares only the multiset of counts, not which box holds which.
        Assert.Equal(givenPerBox, counts.OrderByDescending(count => count).ToArray());
    }

    /// <summary>
    /// textAfter is the dialog's text when it stays open, null when it closes.
    /// </summary>
    [Theory]
    [InlineData(1, 0, null, true)]
    [InlineData(7, 1, "", true)]
    [InlineData(2, 2, null, false)]
    [InlineData(4, 2, "Select Difficulty", false)]
    [InlineData(6, 2, null, false)]
    public void PopupButtonsCloseOrKeepTheirDialog(int dialog, int button, string textAfter, bool logsError)
    {
        Program.Start(Game);
        Press("Popup " + dialog);
        Press("PopupButtonPress " + button);
        Assert.Equal(textAfter != null, Game.PopupWindow.activeSelf);
        if (textAfter != null)
        {
            Assert.Equal(textAfter, Game.PopupText.text);
        }
        // Whatever the button does, no quit is requested and help highlights stay disabled.
        Assert.Equal(logsError, Output.ToString().Contains("Error:"));
        Assert.False(UnityEngine.Application.QuitCalled);
        Assert.Equal("Help\nDisabled", Game.HelpHighlightsButtonText.text);
    }
}
