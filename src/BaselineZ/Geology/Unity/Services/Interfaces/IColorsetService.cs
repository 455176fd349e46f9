using Talneto.BaselineZ.Geology.Core.Objects.ColorTables;
using System.Collections.Generic;
using UnityEngine;

namespace Talneto.BaselineZ.Geology.Unity.Services.Interfaces
{
    public interface IColorsetService
    {
        /// <summary>
        /// ColorsetService returns its live cache, so changes made through it affect later lookups.
        /// </summary>
        Dictionary<string, Texture2D> GetColorsetTextures();
        /// <summary>
        /// Returns null for a null name; otherwise the cache is checked before building.
        /// </summary>
        Texture2D GetTextureFromColorset(string colorSetName);
        /// <summary>
        /// Creates a texture from a colorset name
        /// </summary>
        Texture2D CreateTextureFromColorset(string colorsetName);
        Texture2D CreateTextureFromColorset(ColorTable colorTable);

        /// <summary>
        /// Compares the lookUp name with the colorset name, and will match if the colorset name contains the look up name
        /// </summary>
        bool IsColorsetNameMatch(string colorSetKeyName, string lookUpName);
    }
}
