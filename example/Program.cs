/*
 * Registers colour tables and prints the textures a colour-set service gives for several names,
 * then closes the project. It binds three services in a Zenject container and loads two inspector
 * controls through InspectorScene, drives each through the same steps with Play, and hands each a
 * discrete property to see whether it stays active. Both controls share the unit-system service
 * and command bus. The last part toggles WebRequestAuthWrapper.AcceptAllCerts and reads IsSuccess
 * on a wrapped request.
 */
using Talneto.BaselineZ.Geology.Core.Objects;
using Talneto.BaselineZ.Geology.Core.Objects.ColorTables;
using Talneto.BaselineZ.Geology.Unity.Services;
using Talneto.BaselineZ.Geology.Unity.Services.Interfaces;
using Talneto.BaselineZ.Geology.Unity.Viewer.ViewModels;
using Talneto.BaselineZ.Platform.Core.Cloud.Infrastructure.Rest;
using Talneto.BaselineZ.Platform.Core.Objects;
using Talneto.BaselineZ.Platform.Unity.Commands;
using Talneto.BaselineZ.Platform.Unity.Commands.CommandDtos;
using Talneto.BaselineZ.Platform.Unity.Services;
using Talneto.BaselineZ.Platform.Unity.Services.Interfaces;
using Talneto.BaselineZ.Platform.Unity.UIControl.CanvasUtils;
using Talneto.BaselineZPlatform.Platform.Unity.Services;
using Talneto.BaselineZPlatform.Systems.ProjectExplorer.Inspector;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using Zenject;

namespace Talneto.BaselineZ.Example
{
    // Plays the host's part (Unity, Zenject and the app's installer) and runs every job once.
    public static class Program
    {
        public static void Main()
        {
            var colorTableService = new ColorTableService();
            // CreateTable spaces colours evenly, so Rainbow puts red at 0, yellow at 0.5 and blue
            // at 1; the third argument becomes every entry's ColorInterpolation.
            colorTableService.RegisterColorTable(CreateTable("Rainbow", false, 2, new Color(1f, 0f, 0f), new Color(1f, 1f, 0f), new Color(0f, 0f, 1f)));
            colorTableService.RegisterColorTable(CreateTable("Facies", true, 2, new Color(1f, 1f, 0f), new Color(0f, 0.5f, 0f), new Color(0.5f, 0.5f, 0.5f)));
            colorTableService.RegisterProjectColorTable(CreateTable("ProjectPorosity", false, 2, new Color(0f, 0f, 0f), new Color(1f, 1f, 1f)));
            var colorsetService = new ColorsetService(ApplicationType.PCVR, colorTableService);

            Console.WriteLine("== Colour-set textures");
            PrintTexture("Rainbow", colorsetService.GetTextureFromColorset("Rainbow"));
            PrintTexture("Facies", colorsetService.GetTextureFromColorset("Facies"));
            PrintTexture("ProjectPorosity", colorsetService.GetTextureFromColorset("ProjectPorosity"));
            PrintTexture("Rain (part of a cached name)", colorsetService.GetTextureFromColorset("Rain"));
            // No table has this name; PrintTexture prints null when the service returns null.
            PrintTexture("Unknown", colorsetService.GetTextureFromColorset("Unknown"));
            // Starts as red at 0, blue at 0.5 and green at 1; after the next two lines blue sits
            // at 0.25 and only the blue-to-green interval has ColorInterpolation 2.
            var mixed = CreateTable("Mixed", false, 0, new Color(1f, 0f, 0f), new Color(0f, 0f, 1f), new Color(0f, 1f, 0f));
            mixed.Entries[1].IntervalAbove.ColorInterpolation = 2;
            mixed.Entries[1].Position = 0.25;
            PrintTexture("Mixed (HSV-min, then RGB)", colorsetService.CreateTextureFromColorset(mixed));

            colorsetService.OnProjectClose();
            colorTableService.Reset();
            Console.WriteLine($"project closed: cached textures {string.Join(", ", colorsetService.GetColorsetTextures().Keys)}");

            var unitSystemService = new UnitSystemService();
            var commandBus = new CommandBus();
            // The only handler, so each ItemPropertyUpdateFilterCommandDto an inspector dispatches
            // is printed as a line with its item's name.
            commandBus.RegisterHandler<ItemPropertyUpdateFilterCommandDto>(dto => Console.WriteLine($"  renderer: filter command for {dto.ItemDescriptor.Name}"));
            var container = Install(colorsetService, unitSystemService, commandBus);
            // With Min 1000 and Max 3000, slider 0.25 means 1500 and a typed 2500 means slider
            // 0.75.
            var depth = new Property { PropertyTemplate = new PropertyTemplate { Name = "Depth" }, Min = 1000, Max = 3000 };
            var facies = new Property { PropertyTemplate = new PropertyTemplate { Name = "Facies" }, IsDiscrete = true };

            Console.WriteLine("== InspectorColorSetRange");
            var scene = new InspectorScene();
            var inspector = scene.Load<InspectorColorSetRange>(container);
            var propertyViewModel = new PropertyViewModel { Property = depth, ColorSet = "Rainbow", PropertyFilter = true };
            // CreateItem both makes the view model current and adds it to PropertyViewModels;
            // InspectorPropertyUI listens only to view models in that list.
            inspector.SetViewModel(CreateItem("Well A", propertyViewModel));
            // Goes through SetAndSyncValue so PropertyChanged is raised; assigning InvertRange
            // directly would raise nothing.
            Play(scene, unitSystemService, () => propertyViewModel.SetAndSyncValue(nameof(PropertyViewModel.InvertRange), true));
            // Handing in another item unsubscribes from Well A's view models, so later changes to
            // them no longer reach this control.
            inspector.SetViewModel(CreateItem("Well B", new PropertyViewModel { Property = facies, ColorSet = "Facies" }));
            Console.WriteLine($"discrete property: shown {inspector.gameObject.activeSelf}");

            Console.WriteLine("== InspectorSetsColorSetRange");
            // A fresh scene, since the first control's serialized fields still point at the old
            // parts.
            scene = new InspectorScene();
            var setsInspector = scene.Load<InspectorSetsColorSetRange>(container);
            // ActivePropertyIndex stays 0, so once depth is added it is the active property.
            var logSetViewModel = new LogSetViewModel { ColorSet = "Rainbow" };
            logSetViewModel.Properties.Add(depth);
            setsInspector.SetViewModel(logSetViewModel);
            Play(scene, unitSystemService, () => logSetViewModel.SetAndSyncValue(nameof(LogSetViewModel.InvertRange), true));
            var discreteLogSet = new LogSetViewModel { ColorSet = "Facies" };
            discreteLogSet.Properties.Add(facies);
            setsInspector.SetViewModel(discreteLogSet);
            Console.WriteLine($"discrete active property: shown {setsInspector.gameObject.activeSelf}");

            Console.WriteLine("== Web request helpers");
            int changes = 0;
            WebRequestAuthWrapper.AcceptAllCertsChanged += value => changes++;
            var request = WebRequestAuthWrapper.WrapRequest(new UnityWebRequest());
            Console.WriteLine($"AcceptAllCerts off: handler {request.certificateHandler != null}");
            WebRequestAuthWrapper.AcceptAllCerts = false;
            WebRequestAuthWrapper.AcceptAllCerts = true;
            request = WebRequestAuthWrapper.WrapRequest(new UnityWebRequest());
            Console.WriteLine($"AcceptAllCerts on: handler {request.certificateHandler != null}, accepts a certificate {request.certificateHandler.ValidateCertificateNative(new byte[] { 1, 2, 3 })}");
            Console.WriteLine($"set to false, then true: AcceptAllCertsChanged raised {changes} time(s)");
            Console.Write($"IsSuccess before the result {request.IsSuccess()}");
            request.result = UnityWebRequest.Result.Success;
            Console.WriteLine($", after a success result {request.IsSuccess()}");
        }

        /// <summary>
        /// BindInstance binds each service by its parameter's interface type, so controls must ask
        /// for the interfaces, as Construct asks for ICommandBus.
        /// </summary>
        public static DiContainer Install(IColorsetService colorsetService, IUnitSystemService unitSystemService, ICommandBus commandBus)
        {
            var container = new DiContainer();
            container.BindInstance(colorsetService);
            container.BindInstance(unitSystemService);
            container.BindInstance(commandBus);
            return container;
        }

        public static ColorTable CreateTable(string name, bool isDiscrete, int colorInterpolation, params Color[] colors)
        {
            var table = new ColorTable(name, isDiscrete);
            // Positions are i / (n - 1): three colours give 0, 0.5 and 1, while a single colour
            // gives 0 / 0.0, a NaN position, so pass at least two.
            for (int i = 0; i < colors.Length; i++)
            {
                // A new interval per entry, so changing one entry's ColorInterpolation, as done
                // for Mixed, leaves the others as they are.
                var intervalAbove = new ColorTableEntryIntervalAbove { ColorInterpolation = colorInterpolation };
                table.AddEntry(new ColorTableEntry { Value = i, Position = i / (colors.Length - 1.0), ColorBelow = colors[i], IntervalAbove = intervalAbove });
            }

            return table;
        }

        public static ItemViewModel CreateItem(string name, PropertyViewModel propertyViewModel)
        {
            var item = new ItemViewModel(new Item(name)) { CurrentPropertyViewModel = propertyViewModel };
            item.PropertyViewModels.Add(propertyViewModel);
            return item;
        }

        private static void PrintTexture(string lookUp, Texture2D texture)
        {
            // Samples row 0 at its first, middle and last pixels; a one-pixel-wide texture prints
            // the same pixel three times.
            Console.WriteLine(texture == null
                ? $"{lookUp}: null"
                : $"{lookUp}: {texture.name}, width {texture.width}, {texture.filterMode}, pixels {texture.GetPixel(0, 0)} {texture.GetPixel(texture.width / 2, 0)} {texture.GetPixel(texture.width - 1, 0)}");
        }

        /// <summary>
        /// Each step acts on the state the previous one left: slider moved then released, max and
        /// an empty min submitted, both resets pressed, units switched, InvertRange set. Units
        /// return to SI after the last step without printing, so the next control starts in SI.
        /// </summary>
        private static void Play(InspectorScene scene, UnitSystemService unitSystemService, Action invertRange)
        {
            Step(scene, "handed in", () => { });
            Step(scene, "min slider moved to 0.25", () => scene.Get<Slider>("m_minSlider").value = 0.25f);
            // Moving the slider and letting go are separate steps because only OnPointerUp raises
            // CanvasSliderHelper's OnPointerDeselect.
            Step(scene, "min slider let go", () => scene.Get<CanvasSliderHelper>("m_minSlider").OnPointerUp());
            Step(scene, "max 2500 submitted", () => scene.Submit("m_maxInputField", "2500"));
            Step(scene, "empty min submitted", () => scene.Submit("m_minInputField", ""));
            Step(scene, "min reset", () => scene.Get<Button>("m_minInputFieldReset").onClick.Invoke());
            Step(scene, "max reset", () => scene.Get<Button>("m_maxInputFieldReset").onClick.Invoke());
            // Raises UnitSystemChanged, since the service was in SI; Field converts Depth by
            // 3.28084, so 1500 becomes 4921.26.
            Step(scene, "unit system switched to Field", () => unitSystemService.CurrentUnitSystem = UnitSystem.Field);
            Step(scene, "InvertRange set", invertRange);
            unitSystemService.CurrentUnitSystem = UnitSystem.SI;
        }

        private static void Step(InspectorScene scene, string step, Action action)
        {
            Console.WriteLine(step);
            action();
            Console.WriteLine($"  texts {scene.Get<TMP_InputField>("m_minInputField").text} .. {scene.Get<TMP_InputField>("m_maxInputField").text}, "
                + $"sliders {scene.Get<Slider>("m_minSlider").value:F3} .. {scene.Get<Slider>("m_maxSlider").value:F3}, uvRect {scene.Get<RawImage>("m_colorSetRangeImage").uvRect}");
        }
    }
}
