/*
 * A piece type that adds nothing to the base figure; grid11 deals only these.
 */
namespace main
{
    public class figure_boulder : figure
    {

        public figure_boulder(FigureType newtype, grid_class parent)
            : base(newtype, parent)
        {
        }


    }
}
