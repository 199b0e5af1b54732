/*
 * Piece shapes, three move directions and two rotation senses; grids cast rnd.Next(7) to
 * FigureType, so shapes run from 0 to 6.
 */
namespace main
{
    public enum FigureType
    {
        I = 0,
        T = 1,
        O = 2,
        J = 3,
        L = 4,
        S = 5,
        Z = 6
    }

    public enum MoveDirection
    {
        Left = 0,
        Right = 1,
        Down = 2
    }

    public enum RotateDirection
    {
        ClockWise = 0,
        CounterClockWise = 1
    }
}
