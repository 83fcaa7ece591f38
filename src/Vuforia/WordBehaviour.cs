/*
 * Adds nothing to WordAbstractBehaviour; it gives the abstract base a concrete component type.
 */
using UnityEngine;

namespace Vuforia
{
    public class WordBehaviour : WordAbstractBehaviour
    {
    }
}
