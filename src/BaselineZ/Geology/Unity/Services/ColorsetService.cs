/*
 * Builds one-row RGBA lookup textures from color tables and caches them by name. A name lookup
 * goes through GetTextureFromColorset to CreateTextureFromColorset(string), which asks
 * IColorTableService for the table and builds an evenly spaced texture from each entry's
 * ColorBelow; failing that, it returns any cached texture whose key contains the name.
 * CreateTextureFromColorset(ColorTable) instead always rebuilds a 256-wide texture placed by entry
 * Position and blended per interval in HSV or RGB, replacing the cached copy. At project close,
 * textures keyed by the project's table names are evicted.
 */
using Talneto.BaselineZ.Geology.Core.Objects.ColorTables;
using Talneto.BaselineZ.Geology.Unity.Services.Interfaces;
using Talneto.BaselineZ.Platform.Unity.Services;
using Talneto.BaselineZ.Platform.Unity.Services.Interfaces;
using Talneto.BaselineZPlatform.Platform.Unity.Services.Interfaces;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Talneto.BaselineZ.Geology.Unity.Services
{
    public class ColorsetService : IColorsetService, IProjectCloseHandler
    {
        /// <summary>
        /// Cache keyed by lookup name or table Name. GetColorsetTextures returns this same
        /// instance, so callers that change it change the cache.
        /// </summary>
        private Dictionary<string, Texture2D> ColorSetsTextures { get; set; } = new Dictionary<string, Texture2D>();

        public int ProjectCloseCallbackIndex => 0;

        private IColorTableService m_colorTableService;
        /// <summary>
        /// Decides whether gradient textures from CreateJewelSuiteTypeTexture get a mipmap chain.
        /// </summary>
        protected ApplicationType AppType;

        //Constructors
        public ColorsetService(ApplicationType appType,
                                IColorTableService colorTableService)
        {
            m_colorTableService = colorTableService;
            this.AppType = appType;
        }

        //
        // Methods / Interface Implementations
        //

        public Dictionary<string, Texture2D> GetColorsetTextures() => this.ColorSetsTextures;

        public Texture2D GetTextureFromColorset(string colorSetName)
        {
            // A null name returns here, before the dictionary lookup, which would throw on a null
            // key.
            if (colorSetName == null)
                return null;

            if (ColorSetsTextures.ContainsKey(colorSetName))
                return ColorSetsTextures[colorSetName];

            return CreateTextureFromColorset(colorSetName);
        }

        public Texture2D CreateTextureFromColorset(string colorsetName)
        {
            if (string.IsNullOrEmpty(colorsetName))
                return null;

            ColorTableBase colorTableBase = m_colorTableService.FindColorTable(colorsetName);
            if(ColorSetsTextures.ContainsKey(colorsetName))
            {
                return ColorSetsTextures[colorsetName];
            }

            // Only a concrete ColorTable is built; any other ColorTableBase or a null result falls
            // through to the substring search below.
            if(colorTableBase is ColorTable colorTable)
            { 
                Texture2D texture = CreateJewelSuiteTypeTexture(colorTable);
                texture.name = "table_" + colorsetName;
                if (colorTable.IsDiscrete)
                    texture.name += "_discrete";
                // Cached under the requested name rather than colorTable.Name; the ContainsKey
                // check above keeps Add from meeting a duplicate key.
                ColorSetsTextures.Add(colorsetName, texture);
                
                return ColorSetsTextures[colorsetName];
            }

            //If we dont have any colorset that matches exactly, try to find a close match instead.
            foreach (var key in ColorSetsTextures.Keys)
            {
                // Returns the first key in dictionary enumeration order that contains the
                // requested name, so a lookup of Depth can return the texture cached as Depth_v2.
                if (IsColorsetNameMatch(key, colorsetName))
                {
                    return ColorSetsTextures[key];
                }
            }            

            //At this point we have a colorsetName that matches no colorsets that we have created
            return null;
        }

        /// <summary>
        /// Unlike the name overload, this always rebuilds with the Position-based builder and
        /// overwrites any texture cached under the table's Name, letting a changed table replace
        /// its old texture.
        /// </summary>
        public Texture2D CreateTextureFromColorset(ColorTable colorTable)
        {
            if (colorTable == null)
                return null;

            Texture2D colorsetTexture = CreateColorTableTexture(colorTable);
            colorsetTexture.name = "table_" + colorTable.Name;

            if(ColorSetsTextures.ContainsKey(colorTable.Name))
            {
                ColorSetsTextures[colorTable.Name] = colorsetTexture;
            }
            else
            {
                ColorSetsTextures.Add(colorTable.Name, colorsetTexture);
            }
            
            return this.ColorSetsTextures[colorTable.Name];
        }

        /// <summary>
        /// Compares the lookUp name with the colorset name, and will match if the colorset name contains the look up name
        /// </summary>
        public bool IsColorsetNameMatch(string colorSetKeyName, string lookUpName)
        {
            if (string.IsNullOrEmpty(lookUpName))
                return false;

            // Case-sensitive ordinal substring test; a null key would throw.
            return colorSetKeyName.Contains(lookUpName);
        }

        /// <summary>
        /// Spaces entries evenly, ignoring Position and Value. Continuous tables with fewer than 50
        /// entries get 10 RGB-blended texels per interval; discrete tables and tables of 50 or more
        /// entries get one texel per entry's ColorBelow.
        /// </summary>
        private Texture2D CreateJewelSuiteTypeTexture(ColorTable colorTable)
        {
            int tableSize = colorTable.Entries.Count;
            int steps = tableSize < 50 ? 10 : 1;

            bool isGradient = !colorTable.IsDiscrete && steps >= 2;
            int width = tableSize;
            if (isGradient)
            {
                // Adjacent intervals share their boundary texel, so 3 entries give a width of 2 *
                // 10 - 1 = 19: interval 0 fills texels 0-9 and interval 1 fills 9-18.
                width = ((tableSize - 1) * steps) - (tableSize - 2);
            }

            Texture2D colorTableTexture = null;

            if (isGradient)
            {
                bool useMipMaps = AppType == ApplicationType.OCULUS ||
                    AppType == ApplicationType.PCVR ||
                    AppType == ApplicationType.PCIGLOO;


                // The final false requests an sRGB rather than a linear texture.
                colorTableTexture = new Texture2D(width, 1, TextureFormat.RGBA32, useMipMaps, false);
                for (int i = 0; i < tableSize - 1; i++)
                {
                    int startPosition = i * steps;
                    // Start is i * 9, so each interval's first texel overwrites the previous
                    // interval's last one with the same color.
                    startPosition -= i;
                    Color firstColor = colorTable.Entries[i].ColorBelow;
                    Color secondColor = colorTable.Entries[i + 1].ColorBelow;

                    var cols = GenerateColorArrayRGB(firstColor, secondColor, steps);
                    colorTableTexture.SetPixels(startPosition, 0, steps, 1, cols, 0);
                }
            }
            else
            {
                colorTableTexture = new Texture2D(width, 1, TextureFormat.RGBA32, false);

                for (int i = 0; i < tableSize; i++)
                {
                    var entry = colorTable.Entries[i];
                    Color firstColor = entry.ColorBelow;
                    colorTableTexture.SetPixel(i, 0, firstColor);
                }
            }

            colorTableTexture.wrapMode = TextureWrapMode.Clamp;
            // Point filtering keeps each discrete entry a hard band instead of blending it into
            // its neighbor.
            if (colorTable.IsDiscrete)
                colorTableTexture.filterMode = FilterMode.Point;
            // Rebuilds any mipmaps and keeps the pixels readable on the CPU.
            colorTableTexture.Apply(true, false);
            return colorTableTexture;
        }

        /// <summary>
        /// Maps each entry's Position onto a 256-texel row, normalized between the first and last
        /// entry's Position, and fills each interval with its own blend. Entries must be sorted by
        /// Position, and the first and last Positions must differ. Tables with more than 256
        /// entries go to the one-texel-per-entry builder.
        /// </summary>
        private Texture2D CreateColorTableTexture(ColorTable colorTable)
        {
            int tableSize = colorTable.Entries.Count;

            int steps = 256;

            if (tableSize > steps)
                return CreateColorTableTextureLarge(colorTable);

            Texture2D tableTexture = new Texture2D(steps, 1, TextureFormat.RGBA32, false);

            var minDepth = colorTable.Entries[0];
            var maxDepth = colorTable.Entries[tableSize - 1];

            int globalStep = 0;

            for (int i = 0; i < tableSize - 1; i++)
            {
                var entry1 = colorTable.Entries[i];
                var entry2 = colorTable.Entries[i + 1];

                double pos1 = entry1.Position;
                double pos2 = entry2.Position;

                // Example with Positions 0, 25 and 100: interval 0 covers texels 0 to 64 (64
                // texels) and interval 1 covers 64 to 256 (192 texels), filling all 256.
                double ofs1 = (pos1 - minDepth.Position) / (maxDepth.Position - minDepth.Position);
                double ofs2 = (pos2 - minDepth.Position) / (maxDepth.Position - minDepth.Position);

                int p1 = (int)(ofs1 * steps);
                int p2 = (int)(ofs2 * steps);
                // Each interval's end texel is the next one's start, so the counts add up to
                // exactly 256 and pixels can be written in sequence through globalStep rather than
                // at p1.
                int localSteps = p2 - p1;

                // Must be 0, 1 or 2; any other value makes GenerateColorTable return null, which
                // the foreach below cannot enumerate.
                int colorInterpolation = entry1.IntervalAbove.ColorInterpolation;


                var colorArray = GenerateColorTable(entry1, entry2, localSteps, colorInterpolation);

                foreach (Color color in colorArray)
                {
                    tableTexture.SetPixel(globalStep, 0, color);
                    globalStep++;
                }
            }

            tableTexture.wrapMode = TextureWrapMode.Clamp;
            tableTexture.Apply(true, false);
            return tableTexture;
        }

        /// <summary>
        /// One texel per entry from ColorBelow, with no blending.
        /// </summary>
        private Texture2D CreateColorTableTextureLarge(ColorTable colorTable)
        {
            int tableSize = colorTable.Entries.Count;
            Texture2D tableTexture = new Texture2D(tableSize, 1, TextureFormat.RGBA32, false);

            for (int i = 0; i < tableSize; i++)
            {
                var entry = colorTable.Entries[i];
                Color firstColor = entry.ColorBelow;
                tableTexture.SetPixel(i, 0, firstColor);
            }

            tableTexture.wrapMode = TextureWrapMode.Clamp;
            tableTexture.Apply(true, false);
            return tableTexture;
        }


        /// <summary>
        /// 0 takes the shorter way round the hue circle, 1 the longer way, and 2 a straight RGB
        /// blend.
        /// </summary>
        static List<Color> GenerateColorTable(
            ColorTableEntry entry1,
            ColorTableEntry entry2,
            int steps,
            int colorInterpolation)
        {
            switch (colorInterpolation)
            {
                case 0: return GenerateColorTableHSV(entry1, entry2, steps, true);
                case 1: return GenerateColorTableHSV(entry1, entry2, steps, false);
                case 2: return GenerateColorTableRGB(entry1, entry2, steps);
            }
            return null;
        }

        static List<Color> GenerateColorTableHSV(ColorTableEntry entry1, ColorTableEntry entry2, int steps, bool hsvMin)
        {
            List<Color> colorArray = new List<Color>();

            // With UseTwoColors the interval starts from ColorAbove, letting the color jump at an
            // entry; the end is always the next entry's ColorBelow.
            var color1 = entry1.UseTwoColors
                ? entry1.ColorAbove
                : entry1.ColorBelow;
            var color2 = entry2.ColorBelow;

            Color.RGBToHSV(color1, out float hue, out float sat, out float bri);
            Color.RGBToHSV(color2, out float hue2, out float sat2, out float bri2);

            float hueRange = hue2 - hue;
            float satRange = sat2 - sat;
            float briRange = bri2 - bri;

            // Hue runs from 0 to 1 around a circle; a difference under 0.5 means the direct path
            // is the shorter arc.
            bool hueSame = Math.Abs(hueRange) < 0.5;
            bool ascending = hue < hue2;
            double power = entry1.GetPower();

            // Each branch picks the hue delta for the requested arc, adding or subtracting 1 to go
            // the other way round. Example: hue 0.1 to 0.9 differs by 0.8, so hsvMin uses -0.2 and
            // wraps down through 0. Equal hues give 0 for hsvMin and a full +1 turn for hsvMax.
            if (hueSame == true && ascending == true)
            {
                if (hsvMin == true)
                {
                    colorArray = InterpolateColorsFromHSV(hue, sat, bri, hueRange, satRange, briRange, steps, power);
                }
                else
                {
                    colorArray = InterpolateColorsFromHSV(hue, sat, bri, hueRange - 1, satRange, briRange, steps, power);
                }
            }
            else if (hueSame == true && ascending == false)
            {
                if (hsvMin == true)
                {
                    colorArray = InterpolateColorsFromHSV(hue, sat, bri, hueRange, satRange, briRange, steps, power);
                }
                else
                {
                    colorArray = InterpolateColorsFromHSV(hue, sat, bri, hueRange + 1, satRange, briRange, steps, power);
                }
            }
            else if (hueSame == false && ascending == true)
            {
                if (hsvMin == true)
                {
                    colorArray = InterpolateColorsFromHSV(hue, sat, bri, hueRange - 1, satRange, briRange, steps, power);
                }
                else
                {
                    colorArray = InterpolateColorsFromHSV(hue, sat, bri, hueRange, satRange, briRange, steps, power);
                }
            }
            else if (hueSame == false && ascending == false)
            {
                if (hsvMin == true)
                {
                    colorArray = InterpolateColorsFromHSV(hue, sat, bri, hueRange + 1, satRange, briRange, steps, power);
                }
                else
                {
                    colorArray = InterpolateColorsFromHSV(hue, sat, bri, hueRange, satRange, briRange, steps, power);
                }
            }
            return colorArray;
        }

        /// <summary>
        /// Same endpoints as the HSV path, blended per channel including alpha.
        /// </summary>
        static List<Color> GenerateColorTableRGB(ColorTableEntry entry1, ColorTableEntry entry2, int steps)
        {
            var color1 = entry1.UseTwoColors
                ? entry1.ColorAbove
                : entry1.ColorBelow;
            var color2 = entry2.ColorBelow;
            double power = entry1.GetPower();

            List<Color> colorArray = new List<Color>();
            // The fraction stays below 1, so color2 itself is never written; the next interval
            // starts with it, and the last entry's color is only approached.
            for (int i = 0; i < steps; i++)
            {

                float labda = GetLabda(i, steps, power);

                Color color = Color.Lerp(color1, color2, labda);
                colorArray.Add(color);
            }
            return colorArray;
        }

        /// <summary>
        /// Unlike the other generators, this includes both endpoints: 10 points give fractions 0,
        /// 1/9 and so on up to 1.
        /// </summary>
        static Color[] GenerateColorArrayRGB(Color start, Color end, int points)
        {
            Color[] colors = new Color[points];
            for (int i = 0; i < points; i++)
            {
                colors[i] = Color.Lerp(start, end, i / (float)(points - 1));
            }
            return colors;
        }

        /// <summary>
        /// Fraction i/steps, bent by power. Positive powers ease in (power 3 at 0.5 gives 0.125),
        /// negative ones ease out (power -3 gives 0.875), and 1 or -1 stay linear.
        /// </summary>
        static float GetLabda(int i, int steps, double power)
        {
            float labda = i / (float)steps;
            if (power > 0)
            {
                labda = (float)Math.Pow(labda, power);
            }
            else
            {
                labda = (float)(1.0 - Math.Pow(1.0 - labda, -power));
            }
            return labda;
        }

        static List<Color> InterpolateColorsFromHSV(
            float hue,
            float sat,
            float bri,
            float hueRange,
            float satRange,
            float briRange,
            int steps,
            double power)
        {
            List<Color> colorArray = new List<Color>();

            for (int i = 0; i < steps; i++)
            {
                float labda = GetLabda(i, steps, power);

                float h = hue + labda * hueRange;
                float s = sat + labda * satRange;
                float b = bri + labda * briRange;

                // One wrap each way is enough: hue starts between 0 and 1 and the delta is at most
                // one full turn, so h stays between -1 and 2.
                if (h < 0)
                {
                    h++;
                }

                if (h > 1)
                {
                    h--;
                }

                Color rgb = Color.HSVToRGB(h, s, b);
                colorArray.Add(rgb);
            }
            return colorArray;
        }

        /// <summary>
        /// Evicts only textures cached under the project's table names; entries under any other key
        /// stay.
        /// </summary>
        public void OnProjectClose()
        {
            //Remove all colorsets from this project.
            IEnumerable<ColorTableBase> projectColorTables = m_colorTableService.GetProjectColorTables();
            foreach (var table in projectColorTables)
                this.ColorSetsTextures.Remove(table.Name);
        }
    }
}
