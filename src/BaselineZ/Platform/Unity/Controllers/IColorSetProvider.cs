/*
 * Contract for objects carrying a readable and writable colorset name and a property range held as
 * a Vector2.
 */
using UnityEngine;

namespace Talneto.BaselineZ.Platform.Unity.Controllers
{
    public interface IColorSetProvider
    {
        string ColorSet { get; set; }
        Vector2 PropertyRange { get; set; }
    }
}
