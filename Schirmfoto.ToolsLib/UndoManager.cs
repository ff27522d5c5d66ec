using System;
using System.Collections.Generic;

namespace Schirmfoto.ToolsLib
{
    /// <summary>
    /// Keeps the canvas's changes, each as the pair of steps that takes it back and does it again.
    /// StateChanged fires when undo or redo becomes possible or impossible. An undo or redo with
    /// nothing to take back or do again does nothing.
    /// </summary>
    public class UndoManager
    {
        private readonly Stack<KeyValuePair<Action, Action>> undoSteps = new Stack<KeyValuePair<Action, Action>>();
        private readonly Stack<KeyValuePair<Action, Action>> redoSteps = new Stack<KeyValuePair<Action, Action>>();

        public event EventHandler StateChanged;

        public bool CanUndo
        {
            get { return undoSteps.Count > 0; }
        }

        public bool CanRedo
        {
            get { return redoSteps.Count > 0; }
        }

        /// <summary>Records a change that is already done; a new change ends what could be redone.</summary>
        public void Add(Action undo, Action redo)
        {
            Change(() =>
            {
                undoSteps.Push(new KeyValuePair<Action, Action>(undo, redo));
                redoSteps.Clear();
            });
        }

        public void Undo()
        {
            Move(undoSteps, redoSteps, step => step.Key);
        }

        public void Redo()
        {
            Move(redoSteps, undoSteps, step => step.Value);
        }

        /// <summary>Runs the newest step of one stack and hands it to the other; none there, nothing happens.</summary>
        private void Move(Stack<KeyValuePair<Action, Action>> from, Stack<KeyValuePair<Action, Action>> to, Func<KeyValuePair<Action, Action>, Action> action)
        {
            if (from.Count == 0)
                return;
            Change(() =>
            {
                var step = from.Pop();
                action(step)();
                to.Push(step);
            });
        }

        private void Change(Action change)
        {
            bool couldUndo = CanUndo, couldRedo = CanRedo;
            change();
            if ((couldUndo != CanUndo || couldRedo != CanRedo) && StateChanged != null)
                StateChanged(this, EventArgs.Empty);
        }
    }
}
