// Replacement for the outside Sudoku generator, written from GameController's calls alone: Board
// holds a random complete solution, and GetPuzzle() gives that solution with some cells emptied.
using System;

namespace ExaGames.SudokuGenerator
{
    public class SudokuBoard
    {
        private static readonly Random Source = new Random();
        public int[,] Board = new int[9, 9];

        public SudokuBoard()
        {
            Fill(0);
        }

        /// <summary>
        /// Fills the cells from index cell on, row by row, trying the digits in a random order and
        /// backing up when none fits.
        /// </summary>
        private bool Fill(int cell)
        {
            if (cell == 81)
            {
                return true;
            }
            int row = cell / 9;
            int column = cell % 9;
            int[] digits = { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            Source.Shuffle(digits);
            foreach (int digit in digits)
            {
                if (Fits(row, column, digit))
                {
                    Board[row, column] = digit;
                    if (Fill(cell + 1))
                    {
                        return true;
                    }
                }
            }
            Board[row, column] = 0;
            return false;
        }

        /// <summary>
        /// True when digit is not yet in the row, the column or the 3x3 box of the cell.
        /// </summary>
        private bool Fits(int row, int column, int digit)
        {
            for (int i = 0; i < 9; i++)
            {
                if (Board[row, i] == digit || Board[i, column] == digit || Board[row - row % 3 + i / 3, column - column % 3 + i % 3] == digit)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A copy of Board with 45 random cells set to 0.
        /// </summary>
        public int[,] GetPuzzle()
        {
            int[,] puzzle = (int[,])Board.Clone();
            int[] cells = new int[81];
            for (int i = 0; i < 81; i++)
            {
                cells[i] = i;
            }
            Source.Shuffle(cells);
            for (int i = 0; i < 45; i++)
            {
                puzzle[cells[i] / 9, cells[i] % 9] = 0;
            }
            return puzzle;
        }
    }
}
