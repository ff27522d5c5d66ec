/*
 * Turns the chosen drawing tool into the mouse cursor used over the editor. Tools with a cursor
 * file get one loaded from the Images\Cursors folder under the startup path. The cursor is stored
 * on the ToolCursor StackPanel in MainForm.Handle's resources and then read back as the result.
 * None, Crop and any unlisted tool get the standard arrow and leave that resource untouched.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Schirmfoto.Controls.Forms;
using Schirmfoto.Tools;
using Application = System.Windows.Forms.Application;
using Cursor = System.Windows.Input.Cursor;
using Cursors = System.Windows.Input.Cursors;

namespace Schirmfoto.Converter
{
    class ToolConverter
    {
        /// <summary>
        /// Converts a given ToolType to a cursor.
        /// </summary>
        /// <param name="tool">Tool to convert.</param>
        /// <returns>Converted cursor</returns>
        public static Cursor ConvertToCursor(ToolType tool)
        {
            // The path comes from the application's startup folder, not the current directory, so
            // the .cur files must sit in Images\Cursors next to the executable.
            string sPath = Application.StartupPath + "\\Images\\Cursors\\";
            string sImage = "";

            switch (tool)
            {
                #region ToolType Things

                case ToolType.None:
                    return Cursors.Arrow;
                case ToolType.Crop:
                    return Cursors.Arrow;
                case ToolType.Text:
                    sImage = "text.cur";
                    break;
                case ToolType.Arrow:
                    sImage = "arrow.cur";
                    break;
                case ToolType.Marker:
                    sImage = "marker.cur";
                    break;
                case ToolType.Blacker:
                    sImage = "blacker.cur";
                    break;
                case ToolType.Pen:
                    sImage = "pen.cur";
                    break;
                case ToolType.Circle:
                    sImage = "ellipse.cur";
                    break;
                case ToolType.Rectangle:
                    sImage = "rectangle.cur";
                    break;
                case ToolType.Enumeration:
                    sImage = "enumeration.cur";
                    break;
                default:
                    return Cursors.Arrow;

                #endregion
            }

            ((StackPanel)MainForm.Handle.Resources["ToolCursor"]).Cursor = new Cursor(sPath + sImage);
            // Each call loads the file again and replaces that resource's cursor; the value
            // returned is the cursor just stored.
            return ((StackPanel)MainForm.Handle.Resources["ToolCursor"]).Cursor;
        }
    }
}
