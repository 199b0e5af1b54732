/*
 * Declares an empty highscore class with no members.
 */
using Tao.OpenGl;

namespace main
{
    class highscore
    {

    }
}
