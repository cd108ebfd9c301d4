using System;
using System.IO;
using System.Reflection;
using ExaGames.SudokuGenerator;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the game with the example's scene, resets the static state of the engine stand-in and of
/// GameController, and captures what is printed.
/// </summary>
public abstract class GameTest
{
    protected readonly GameController Game;
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        GameController.PopupInt = 0;
        GameController.MistakesRemainingInt = 0;
        GameController.GameOver = false;
        GameController.HelpEnabledForGame = false;
        Social.localUser.authenticated = false;
        Time.timeScale = 1;
        Application.QuitCalled = false;
        Console.SetOut(Output);
        Game = Program.BuildScene();
    }

    protected void Press(string line)
    {
        Program.Execute(Game, line);
    }

    protected void StartGame(int difficultyButton)
    {
        Program.Start(Game);
        Press("OnNewGameButtonPressed");
        Press("PopupButtonPress " + difficultyButton);
    }

    /// <summary>
    /// Picks the cell with its board button code and enters the digit in the number picker.
    /// </summary>
    protected void Enter(int row, int column, int digit)
    {
        Press("BoardButtons " + (1000 + row * 10 + column));
        Press("NumberSelectButton " + digit);
    }

    /// <summary>
    /// The first cell, row by row, that shows no digit.
    /// </summary>
    protected int[] EmptyCell()
    {
        for (int i = 0; i < 81; i++)
        {
            if (Cell(i / 9, i % 9).text == string.Empty)
            {
                return new[] { i / 9, i % 9 };
            }
        }
        return null;
    }

    protected InputField Cell(int row, int column)
    {
        return ((InputField[])typeof(GameController).GetField("Row" + (row + 1)).GetValue(Game))[column];
    }

    protected GameObject Overlay(int row, int column)
    {
        return ((GameObject[])typeof(GameController).GetField("HR" + (row + 1)).GetValue(Game))[column];
    }

    protected int Solution(int row, int column)
    {
        FieldInfo field = typeof(GameController).GetField("sudokuBoard", BindingFlags.NonPublic | BindingFlags.Instance);
        return ((SudokuBoard)field.GetValue(Game)).Board[row, column];
    }
}
