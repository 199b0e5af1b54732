/*
 * A falling piece whose Left and Right moves are swapped while its front flag is false; Down is
 * never swapped. level8 resets the flag every frame from the board's spin angle, so horizontal
 * controls mirror while the board faces away. Each move changes the grid position only when
 * CanMove allows it.
 */
namespace main
{
    public class figure8 : figure
    {
        public figure8(FigureType newtype, grid_class parent)
            : base(newtype, parent)
        {
            // New pieces start facing front, so their controls are not mirrored until setFront is
            // called.
            front = true;
        }
        public void setFront(bool newfront)
        {
            front = newfront;
        }

        //Backwards
        public bool front;

        /// <summary>
        /// Returns true only when the piece actually moved one cell. Example: with front false, a
        /// Right press becomes Left, is checked with CanMove(Left), and on success does gridx -= 1.
        /// </summary>
        public override bool Move(MoveDirection move)
        {
            if (!front)
            {
                if (move == MoveDirection.Right)
                    move = MoveDirection.Left;
                else if (move == MoveDirection.Left)
                    move = MoveDirection.Right;
            }

            switch (move)
            {
                case MoveDirection.Down:  //Down
                    if (CanMove(MoveDirection.Down))
                    {
                        gridy += 1;
                        return true;
                    }
                    else
                        return false;

                case MoveDirection.Left: //Left
                    if (CanMove(MoveDirection.Left))
                    {
                        gridx -= 1;
                        return true;
                    }
                    else
                        return false;

                case MoveDirection.Right:  //Right
                    if (CanMove(MoveDirection.Right))
                    {
                        gridx += 1;
                        return true;
                    }
                    else
                        return false;
            }

            // Reached only for a direction no case above handles.
            return false;
        }


    }
}
