/*
 * A list of NKMCommand objects with no members of its own.
 */
using System.Collections.Generic;

namespace privedex
{
    public class NKMNavResponce: List<NKMCommand>
    {
    }
}
