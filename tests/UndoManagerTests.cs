/*
 * Checks that UndoManager ignores Undo and Redo when no step is recorded, raising no StateChanged,
 * and that it runs an added step's undo and redo actions.
 */
using Schirmfoto.ToolsLib;
using Xunit;

namespace Tests
{
    public class UndoManagerTests
    {
        [Fact]
        public void UndoAndRedoWithNothingToDoAreIgnoredThenStepsAreTakenBackAndDoneAgain()
        {
            var undo = new UndoManager();
            int state = 0, stateChanges = 0;
            undo.StateChanged += (sender, e) => stateChanges++;
            undo.Undo();
            undo.Redo();
            Assert.Equal(0, stateChanges);

            state = 1;
            undo.Add(() => state = 0, () => state = 1);
            undo.Undo();
            Assert.Equal(0, state);
            Assert.True(undo.CanRedo);
            undo.Redo();
            // The second Redo finds nothing left to redo, so state stays 1.
            undo.Redo();
            Assert.Equal(1, state);
            Assert.True(undo.CanUndo);
            Assert.False(undo.CanRedo);
        }
    }
}
