using Talneto.BaselineZ.Example;
using Talneto.BaselineZ.Geology.Core.Objects;
using Talneto.BaselineZ.Geology.Unity.Services;
using Talneto.BaselineZ.Platform.Unity.Commands;
using Talneto.BaselineZ.Platform.Unity.Commands.CommandDtos;
using Talneto.BaselineZ.Platform.Unity.Services;
using Talneto.BaselineZPlatform.Platform.Unity.Services;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Talneto.BaselineZ.Tests
{
    // Joins the services, the command bus and a control's scene as the example does.
    public abstract class InspectorTestsBase
    {
        protected static readonly Property Depth = new Property { PropertyTemplate = new PropertyTemplate { Name = "Depth" }, Min = 1000, Max = 3000 };
        protected static readonly Property Facies = new Property { PropertyTemplate = new PropertyTemplate { Name = "Facies" }, IsDiscrete = true };

        protected readonly InspectorScene m_scene = new InspectorScene();
        protected readonly UnitSystemService m_unitSystemService = new UnitSystemService();
        protected readonly List<ItemPropertyUpdateFilterCommandDto> m_commands = new List<ItemPropertyUpdateFilterCommandDto>();
        protected readonly DiContainer m_container;

        protected InspectorTestsBase()
        {
            var colorTableService = new ColorTableService();
            colorTableService.RegisterColorTable(Program.CreateTable("Rainbow", false, 2, new Color(1f, 0f, 0f), new Color(0f, 0f, 1f)));
            var commandBus = new CommandBus();
            commandBus.RegisterHandler<ItemPropertyUpdateFilterCommandDto>(m_commands.Add);
            m_container = Program.Install(new ColorsetService(ApplicationType.PCVR, colorTableService), m_unitSystemService, commandBus);
        }

        protected (string, string) Texts => (m_scene.Get<TMP_InputField>("m_minInputField").text, m_scene.Get<TMP_InputField>("m_maxInputField").text);

        protected Rect UvRect => m_scene.Get<RawImage>("m_colorSetRangeImage").uvRect;
    }
}
