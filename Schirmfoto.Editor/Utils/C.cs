using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using Schirmfoto.Tools;

namespace Schirmfoto.Utils
{
    /// <summary>
    /// The editor's shared state. The members are static; an instance serves as a data context
    /// (the settings window's static_C resource).
    /// </summary>
    public class C
    {
        /// <summary>The texts in the chosen language.</summary>
        public static Language L
        {
            get { return Language.Instance; }
        }

        /// <summary>The picture that is sent by mail.</summary>
        public static string AttachPath { get; set; }

        /// <summary>The canvas whose first child is the screenshot.</summary>
        public static Canvas DrawingCanvas { get; set; }

        public static Image ScreenshotImage { get; set; }

        /// <summary>The shapes, texts and watermarks laid on the screenshot.</summary>
        public static List<FrameworkElement> AddedForms { get; } = new List<FrameworkElement>();

        public static Stack<OperatingProcess> OperatingProcessesStack { get; } = new Stack<OperatingProcess>();

        public static Stack<OperatingProcess> UndoneProcessesStack { get; } = new Stack<OperatingProcess>();

        /// <summary>Where the editor keeps its cached pictures.</summary>
        public static string ProgramDefaultDirectory { get; set; } = Path.Combine(Path.GetTempPath(), "Schirmfoto");

        public static bool IsToolSelected { get; set; }

        public static object SelectedShape { get; set; }

        public static bool IsWorkSaved { get; set; }
    }
}
