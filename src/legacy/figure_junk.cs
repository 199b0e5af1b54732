/*
 * A piece whose Rotate override does nothing, so it can only be moved; grid_junk deals only this
 * type.
 */
using System;

namespace main
{
    public class figure_junk : figure
    {
        System.Random rnd;
        public figure_junk(FigureType newtype, grid_class parent) : base(newtype, parent) 
        {
            rnd = new System.Random();
        }


        /// <summary>
        /// disable rotation.
        /// </summary>
        public override void Rotate(RotateDirection direction)
        {
        }
    }
}
