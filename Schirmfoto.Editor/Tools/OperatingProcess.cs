using System.Collections.Generic;
using System.Windows;

namespace Schirmfoto.Tools
{
    /// <summary>
    /// One step of the editor's undo history: what was done, to which form, the screenshot as it
    /// was before (a cached file) and the forms that were visible then.
    /// </summary>
    public class OperatingProcess
    {
        public OperatingProcess(int id, ProcessType type, FrameworkElement form, string cachedImagePath, Point? formPosition, List<FrameworkElement> visibleForms)
        {
            Id = id;
            Type = type;
            Form = form;
            CachedImagePath = cachedImagePath;
            FormPosition = formPosition;
            VisibleForms = visibleForms;
        }

        public int Id { get; }

        public ProcessType Type { get; }

        public FrameworkElement Form { get; }

        public string CachedImagePath { get; }

        public Point? FormPosition { get; }

        public List<FrameworkElement> VisibleForms { get; }
    }
}
