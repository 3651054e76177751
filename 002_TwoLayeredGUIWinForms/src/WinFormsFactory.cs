/*
 * Turns abstract dialog definitions (DialogBoxSettings, ButtonDef, InputValue and the abstract
 * Font) into Windows Forms controls through extension methods. For button bars, CreateButtonBar
 * builds one control per ButtonDef, gives all of them a shared minimum size and right/bottom
 * margins, and hands them to one of three private Panel subclasses chosen by ControlButtonLayout.
 * Each panel splits its buttons into lines or columns once, in its constructor, setting
 * MinimumSize as it goes; later it only repositions those fixed groups in OnResize. For input
 * values, CreateInputControl builds a caption, an editor and an IInputControlLink per ValueKind,
 * keeps caption and enabled state in step with the value's PropertyChanged until the editor is
 * disposed, and then lets AddEditCommands wrap the editor with buttons for its edit commands. The
 * generic helper types are closed over the runtime value type by reflection, so each input object
 * must have the matching generic type.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.ValueInput;
using TwoLayeredGUI.ValueInput.Commands;

using Font = System.Drawing.Font;

namespace TwoLayeredGUI.WinForms
{
   public static class WinFormsFactory
   {
      #region Private Types

      /// <summary>
      /// Pairs each created button control with the ButtonDef it came from, so that CreateButtonBar
      /// can sort controls by Definition.Group after all of them are built. The constructor rejects
      /// nulls, so any instance built through it has both properties set.
      /// </summary>
      private struct DefinedControl
      {
         private readonly Control control;
         private readonly ButtonDef definition;

         public DefinedControl(Control control, ButtonDef definition)
         {
            if (control == null)
               throw new ArgumentNullException("control");
            if (definition == null)
               throw new ArgumentNullException("definition");
            this.control = control;
            this.definition = definition;
         }

         public Control Control
         {
            get
            {
               return control;
            }
         }

         public ButtonDef Definition
         {
            get
            {
               return definition;
            }
         }
      }

      /// <summary>
      /// Wraps buttons into horizontal lines and centres each line across the panel's client width.
      /// Lines are fixed when the panel is constructed; resizing moves buttons but never re-wraps
      /// them.
      /// </summary>
      private class HCenterButtonBar : Panel
      {
         /// <summary>
         /// Each inner array is one line, in the order the buttons were given. It is filled once by
         /// FindLines and only read by OnResize.
         /// </summary>
         private readonly Control[][] buttonLines;
         /// <summary>
         /// Vertical gap added between consecutive lines, both when MinimumSize is computed and
         /// when buttons are positioned, so the two stay consistent.
         /// </summary>
         private readonly int lineSpacing;
         /// <summary>
         /// Set while OnResize moves the child controls, so a nested OnResize raised during that
         /// work skips layout and only reaches the base call.
         /// </summary>
         private bool isResizing;

         /// <summary>
         /// maxWidth is only the wrapping limit; the panel's actual Width is set by the caller
         /// after construction.
         /// </summary>
         public HCenterButtonBar(int maxWidth, BasicSettings basicSettings,
            IEnumerable<Control> buttons)
         {
            if (maxWidth <= 0)
               throw new ArgumentOutOfRangeException("maxWidth", "The maxWidth argument must not be less than one.");
            if (basicSettings == null)
               throw new ArgumentNullException("basicSettings");
            if (buttons == null)
               throw new ArgumentNullException("buttons");
            // If a null element turns up, the controls before it have already been moved into this
            // panel when the exception is thrown.
            foreach (var ctl in buttons)
            {
               if (ctl == null)
                  throw new ArgumentNullException("buttons contains a null element.", (Exception)null);
               // Giving each button this panel as Parent adds it to Controls in enumeration order,
               // and FindLines walks Controls, so the enumeration order becomes the left-to-right,
               // top-to-bottom layout order.
               ctl.Parent = this;
            }

            // The first child's Margin.Vertical is its top plus bottom margin. With the margins
            // CreateButtonBar assigns (0, 0, s, s) this is s, the list spacing; e.g. s = 6 gives 6
            // pixels between lines. An empty bar falls back to the rounded
            // AdjustedControlListSpacing.
            lineSpacing = Controls.Count > 0 ?
               Controls[0].Margin.Vertical : Convert.ToInt32(basicSettings.AdjustedControlListSpacing);
            // Must run after the children have been added and lineSpacing assigned, since
            // FindLines reads both. It also sets MinimumSize as a side effect.
            buttonLines = FindLines(maxWidth, basicSettings);
         }

         #region Private Methods

         /// <summary>
         /// Greedy line breaking against maxWidth. Example with maxWidth 300 and buttons 80 wide
         /// with a right margin of 6 and no left margin: widths run 80, 166, 252; the fourth would
         /// reach 338, so it starts a new line, giving three buttons per line. Also sets
         /// MinimumSize and clears the bottom margins of the last line.
         /// </summary>
         private Control[][] FindLines(int maxWidth, BasicSettings basicSettings)
         {
            if (maxWidth <= 0)
               throw new ArgumentOutOfRangeException("maxWidth", "The maxWidth argument must not be less than one.");
            if (basicSettings == null)
               throw new ArgumentNullException("basicSettings");

            List<Control[]> result = new List<Control[]>();
            int totalWidth = 0;

            List<Control> currentLine = new List<Control>(Controls.Count);
            int currentLineHeight = 0;
            int currentLineWidth = 0;
            int totalHeight = 0;
            foreach (Control ctl in Controls.Cast<Control>())
            {
               if (ctl.Height > currentLineHeight)
                  currentLineHeight = ctl.Height;
               // The gap between neighbours is the previous control's right margin plus this
               // control's left margin. The first control of a line adds none, so the outer
               // margins of a line never count toward its width.
               int additionalWidth = 0;
               if (currentLine.Count > 0)
               {
                  Padding lastMargin = currentLine.Last().Margin;
                  additionalWidth = lastMargin.Right + ctl.Margin.Left;
               }

               // The comparison is strict, so a line that would come to exactly maxWidth already
               // wraps.
               if (currentLineWidth + ctl.Width + additionalWidth < maxWidth)
               {
                  currentLineWidth += ctl.Width + additionalWidth;
               }
               else
               {
                  // Closes the current line; the control that did not fit opens the next one with
                  // its own width and height as the running totals.
                  result.Add(currentLine.ToArray());
                  if (currentLineWidth > totalWidth)
                     totalWidth = currentLineWidth;
                  currentLine = new List<Control>(Controls.Count);
                  currentLineWidth = ctl.Width;
                  totalHeight += currentLineHeight + lineSpacing;
                  currentLineHeight = ctl.Height;
               }

               currentLine.Add(ctl);
            }
            // Flushes the last, still-open line, which the loop never closes itself.
            if (currentLine.Count > 0)
            {
               result.Add(currentLine.ToArray());
               totalHeight += currentLineHeight + lineSpacing;
               if (currentLineWidth > totalWidth)
                  totalWidth = currentLineWidth;
            }

            MinimumSize = new Size(totalWidth, totalHeight - lineSpacing);

            // Clears the bottom margin of every control on the last line. lineSpacing was captured
            // earlier in the constructor, so this does not alter the gap between lines.
            if (result.Count > 0)
            {
               foreach (Control ctl in result.Last())
               {
                  ctl.Margin = new Padding(ctl.Margin.Left, ctl.Margin.Top, ctl.Margin.Right, 0);
               }
            }

            return result.ToArray();
         }

         /// <summary>
         /// Recomputes each stored line's width from the control widths plus the margins between
         /// neighbours, and its height as its tallest control, then centres the line and moves down
         /// by that height plus lineSpacing.
         /// </summary>
         protected override void OnResize(EventArgs eventargs)
         {
            // buttonLines stays unassigned until the constructor's last step, and until then there
            // is nothing to place.
            if (buttonLines == null)
               return;

            if (!isResizing)
            {
               isResizing = true;

               int top = 0;
               foreach (Control[] currentLine in buttonLines)
               {
                  int currentLineHeight = 0;
                  int currentLineWidth = 0;
                  for (int i = 0; i < currentLine.Length; i++)
                  {
                     currentLineWidth += currentLine[i].Width;
                     if (i > 0)
                        currentLineWidth += currentLine[i].Margin.Left;
                     if (i < currentLine.Length - 1)
                        currentLineWidth += currentLine[i].Margin.Right;
                     if (currentLine[i].Height > currentLineHeight)
                        currentLineHeight = currentLine[i].Height;
                  }

                  // Centring uses the current ClientSize.Width, not the maxWidth used for
                  // wrapping, so the lines follow the panel's real width.
                  PlaceButtons(currentLine, ClientSize.Width, currentLineWidth, top);

                  top += currentLineHeight + lineSpacing;
               }

               isResizing = false;
            }

            base.OnResize(eventargs);
         }

         /// <summary>
         /// Places one line left to right from a centred start at the given top. lineWidth must be
         /// the same width measure OnResize computes, excluding the outer margins.
         /// </summary>
         private static void PlaceButtons(IList<Control> currentLine, int maxWidth, int lineWidth, int top)
         {
            if (currentLine == null)
               throw new ArgumentNullException("currentLine");

            // Integer division centres the line; e.g. client width 400 and line width 252 start at
            // 74. A line wider than the client gets a negative start and overflows equally on both
            // sides.
            int left = (maxWidth - lineWidth) / 2;
            for (int i = 0; i < currentLine.Count; i++)
            {
               Control ctl = currentLine[i];
               ctl.Location = new Point(left, top);
               // The next control starts after this control's right edge, its right margin and the
               // next control's left margin, matching how the line width was measured.
               left = ctl.Right + ctl.Margin.Right;
               if (i < currentLine.Count - 1)
                  left += currentLine[i + 1].Margin.Left;
            }
         }

         #endregion //Private Methods
      }

      /// <summary>
      /// Splits buttons into a left group and a right group sharing one bar: the left group wraps
      /// within 40% of the width and is left-aligned, the right group wraps in the width left over
      /// and is right-aligned, and both stacks start at the top.
      /// </summary>
      private class BottomButtonBar : Panel
      {
         /// <summary>
         /// Line arrays for the left group, fixed at construction and read by OnResize.
         /// </summary>
         private readonly Control[][] leftButtons;
         /// <summary>
         /// Line arrays for the right group, fixed at construction; each line is placed from the
         /// right edge inward.
         /// </summary>
         private readonly Control[][] rightButtons;
         /// <summary>
         /// Vertical gap between lines, shared by both groups.
         /// </summary>
         private readonly int lineSpacing;
         /// <summary>
         /// Guards OnResize against nesting while the children are being moved.
         /// </summary>
         private bool isResizing;

         public BottomButtonBar(int maxWidth, BasicSettings basicSettings,
            IEnumerable<Control> leftButtons, IEnumerable<Control> rightButtons)
         {
            if (basicSettings == null)
               throw new ArgumentNullException("basicSettings");
            if (leftButtons == null)
               throw new ArgumentNullException("leftButtons");
            if (rightButtons == null)
               throw new ArgumentNullException("rightButtons");
            // Both groups become children of this panel, left group first, so Controls[0] below is
            // the first left button whenever there is one.
            foreach (var ctl in leftButtons.Concat(rightButtons))
            {
               if (ctl == null)
                  throw new ArgumentNullException("One of the supplied enumerations contains a null element.", (Exception)null);
               ctl.Parent = this;
            }

            // Same rule as in HCenterButtonBar: the first child's vertical margin, or the rounded
            // list spacing for an empty bar.
            lineSpacing = Controls.Count > 0 ?
               Controls[0].Margin.Vertical : Convert.ToInt32(basicSettings.AdjustedControlListSpacing);
            // Runs after the children are added so that Controls.Count and lineSpacing are
            // available; it fills both readonly line arrays through out parameters and sets
            // MinimumSize.
            FindLines(maxWidth, basicSettings, leftButtons, rightButtons, out this.leftButtons,
               out this.rightButtons);
         }

         #region Private Methods

         /// <summary>
         /// Wraps the left group within 40% of maxWidth, then the right group within the width the
         /// widest left line leaves over. Both passes use the same greedy rule as
         /// HCenterButtonBar.FindLines.
         /// </summary>
         private void FindLines(int maxWidth, BasicSettings basicSettings,
            IEnumerable<Control> left, IEnumerable<Control> right,
            out Control[][] leftLines, out Control[][] rightLines)
         {
            if (maxWidth <= 0)
               throw new ArgumentOutOfRangeException("maxWidth", "The maxWidth argument must not be less than one.");
            if (basicSettings == null)
               throw new ArgumentNullException("basicSettings");
            if (left == null)
               throw new ArgumentNullException("left");
            if (right == null)
               throw new ArgumentNullException("right");

            List<Control[]> resultLeft = new List<Control[]>();
            List<Control[]> resultRight = new List<Control[]>();
            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even number;
            // e.g. maxWidth 500 gives 200, and 503 gives 201 (201.2 rounded).
            int maxWidthLeft = Convert.ToInt32(maxWidth * 0.4);
            int maxWidthRight;
            int totalLeftWidth = 0;
            int totalRightWidth = 0;

            List<Control> currentLine = new List<Control>(Controls.Count);
            int currentLineHeight = 0;
            int currentLineWidth = 0;
            int totalLeftHeight = 0;
            int totalRightHeight = 0;

            foreach (Control ctl in left)
            {
               if (ctl.Height > currentLineHeight)
                  currentLineHeight = ctl.Height;
               int additionalWidth = 0;
               if (currentLine.Count > 0)
               {
                  Padding lastMargin = currentLine.Last().Margin;
                  additionalWidth = lastMargin.Right + ctl.Margin.Left;
               }

               // Strict comparison again: a left line may never reach maxWidthLeft exactly.
               if (currentLineWidth + ctl.Width + additionalWidth < maxWidthLeft)
               {
                  currentLineWidth += ctl.Width + additionalWidth;
               }
               else
               {
                  resultLeft.Add(currentLine.ToArray());
                  if (currentLineWidth > totalLeftWidth)
                     totalLeftWidth = currentLineWidth;
                  currentLine = new List<Control>(Controls.Count);
                  currentLineWidth = ctl.Width;
                  totalLeftHeight += currentLineHeight + lineSpacing;
                  currentLineHeight = ctl.Height;
               }

               currentLine.Add(ctl);
            }
            if (currentLine.Count > 0)
            {
               resultLeft.Add(currentLine.ToArray());
               totalLeftHeight += currentLineHeight + lineSpacing;
               if (currentLineWidth > totalLeftWidth)
                  totalLeftWidth = currentLineWidth;
            }

            {
               {
                  // Height of the left stack without the spacing after its last line.
                  int totalLeftHeightSav = totalLeftHeight - lineSpacing;

                  // The right group gets whatever the widest left line does not use; e.g. maxWidth
                  // 500 with a widest left line of 166 leaves 334 for each right line.
                  maxWidthRight = maxWidth - totalLeftWidth;

                  currentLine = new List<Control>(Controls.Count);
                  currentLineHeight = 0;
                  currentLineWidth = 0;
                  totalRightHeight = 0;

                  foreach (Control ctl in right)
                  {
                     if (ctl.Height > currentLineHeight)
                        currentLineHeight = ctl.Height;
                     int additionalWidth = 0;
                     if (currentLine.Count > 0)
                     {
                        Padding lastMargin = currentLine.Last().Margin;
                        additionalWidth = lastMargin.Right + ctl.Margin.Left;
                     }

                     if (currentLineWidth + ctl.Width + additionalWidth < maxWidthRight)
                     {
                        currentLineWidth += ctl.Width + additionalWidth;
                     }
                     else
                     {
                        resultRight.Add(currentLine.ToArray());
                        if (currentLineWidth > totalRightWidth)
                           totalRightWidth = currentLineWidth;
                        currentLine = new List<Control>(Controls.Count);
                        currentLineWidth = ctl.Width;
                        totalRightHeight += currentLineHeight + lineSpacing;
                        currentLineHeight = ctl.Height;
                     }

                     currentLine.Add(ctl);
                  }
                  if (currentLine.Count > 0)
                  {
                     resultRight.Add(currentLine.ToArray());
                     totalRightHeight += currentLineHeight + lineSpacing;
                     if (currentLineWidth > totalRightWidth)
                        totalRightWidth = currentLineWidth;
                  }

                  // Height of the right stack without its trailing spacing, comparable with
                  // totalLeftHeightSav.
                  int totalRightHeightSav = totalRightHeight - lineSpacing;

                  // The two groups sit side by side, so the minimum width adds the widest line of
                  // each group, and the minimum height is the taller of the two stacks.
                  MinimumSize = new Size(totalLeftWidth + totalRightWidth,
                     Math.Max(totalLeftHeightSav, totalRightHeightSav));

                  // Clears the bottom margins on each group's last line, as HCenterButtonBar does
                  // for its last line.
                  if (resultLeft.Count > 0)
                  {
                     foreach (Control ctl in resultLeft.Last())
                     {
                        ctl.Margin = new Padding(ctl.Margin.Left, ctl.Margin.Top,
                           ctl.Margin.Right, 0);
                     }
                  }

                  if (resultRight.Count > 0)
                  {
                     foreach (Control ctl in resultRight.Last())
                     {
                        ctl.Margin = new Padding(ctl.Margin.Left, ctl.Margin.Top,
                           ctl.Margin.Right, 0);
                     }
                  }

                  leftLines = resultLeft.ToArray();
                  rightLines = resultRight.ToArray();
               }
            }
         }

         /// <summary>
         /// Lays out the left lines from x = 0 and the right lines ending at the client's right
         /// edge, each group starting at top 0 and moving down by the tallest control of a line
         /// plus lineSpacing.
         /// </summary>
         protected override void OnResize(EventArgs eventargs)
         {
            // Both arrays are assigned only at the end of construction; until then there is
            // nothing to lay out.
            if (leftButtons == null || rightButtons == null)
               return;

            if (!isResizing)
            {
               isResizing = true;

               // Lay out left side of control
               int top = 0;
               foreach (Control[] currentLine in leftButtons)
               {
                  int currentLineHeight = 0;
                  // Max would throw on an empty sequence, so an empty line keeps height 0.
                  if (currentLine.Length > 0)
                  {
                     currentLineHeight = currentLine.Max(ctl => ctl.Height);
                  }
                  int left = 0;
                  for (int i = 0; i < currentLine.Length; i++)
                  {
                     Control ctl = currentLine[i];
                     ctl.Location = new Point(left, top);
                     left = ctl.Right + ctl.Margin.Right;
                     if (i < currentLine.Length - 1)
                        left += currentLine[i + 1].Margin.Left;
                  }

                  top += currentLineHeight + lineSpacing;
               }

               // Lay out right side of control
               top = 0;
               foreach (Control[] currentLine in rightButtons)
               {
                  int currentLineHeight = 0;
                  if (currentLine.Length > 0)
                  {
                     currentLineHeight = currentLine.Max(ctl => ctl.Height);
                  }
                  // Right-hand lines are filled from the last control backward: each control's
                  // left edge is the running position minus its width, so the last button always
                  // touches the right edge of the client area.
                  int left = ClientSize.Width;
                  for (int i = currentLine.Length - 1; i >= 0; i--)
                  {
                     Control ctl = currentLine[i];
                     left -= ctl.Width;
                     ctl.Location = new Point(left, top);
                     // Between two neighbours the gap is this control's left margin plus the
                     // previous control's right margin, mirroring the left-side rule in reverse.
                     if (i > 0)
                        left -= ctl.Margin.Left + currentLine[i - 1].Margin.Right;
                  }

                  top += currentLineHeight + lineSpacing;
               }

               isResizing = false;
            }

            base.OnResize(eventargs);
         }

         #endregion //Private Methods
      }

      /// <summary>
      /// Vertical counterpart of BottomButtonBar: buttons form columns rather than lines. The top
      /// group wraps within 66% of maxHeight, the bottom group within the height left over, and
      /// columns of both groups run left to right from x = 0, the top group stacked down from the
      /// top edge and the bottom group up from the bottom edge.
      /// </summary>
      private class SideButtonBar : Panel
      {
         /// <summary>
         /// Column arrays for the top group, fixed at construction.
         /// </summary>
         private readonly Control[][] topButtons;
         /// <summary>
         /// Column arrays for the bottom group, fixed at construction and anchored to the bottom
         /// edge in OnResize.
         /// </summary>
         private readonly Control[][] bottomButtons;
         /// <summary>
         /// Horizontal gap between columns. It plays the role lineSpacing plays in the horizontal
         /// bars.
         /// </summary>
         private readonly int columnSpacing;
         private bool isResizing;

         public SideButtonBar(int maxHeight, BasicSettings basicSettings,
            IEnumerable<Control> topButtons, IEnumerable<Control> bottomButtons)
         {
            if (basicSettings == null)
               throw new ArgumentNullException("basicSettings");
            if (topButtons == null)
               throw new ArgumentNullException("topButtons");
            if (bottomButtons == null)
               throw new ArgumentNullException("bottomButtons");
            // Top buttons are added first, so Controls[0] below is the first top button when there
            // is one.
            foreach (var ctl in topButtons.Concat(bottomButtons))
            {
               if (ctl == null)
                  throw new ArgumentNullException("One of the supplied enumerations contains a null element.", (Exception)null);
               ctl.Parent = this;
            }

            // Margin.Horizontal is left plus right margin; with the (0, 0, s, s) margins from
            // CreateButtonBar this again equals the list spacing s.
            columnSpacing = Controls.Count > 0 ?
               Controls[0].Margin.Horizontal : Convert.ToInt32(basicSettings.AdjustedControlListSpacing);
            // maxHeight is only checked inside FindColumns, so a non-positive value fails there,
            // after all buttons have been reparented.
            FindColumns(maxHeight, basicSettings, topButtons, bottomButtons, out this.topButtons,
               out this.bottomButtons);
         }

         #region Private Methods

         /// <summary>
         /// Greedy column breaking with the roles of width and height swapped. The running
         /// currentLineHeight is the stacked height of one column, and currentLineWidth is its
         /// widest control.
         /// </summary>
         private void FindColumns(int maxHeight, BasicSettings basicSettings,
            IEnumerable<Control> top, IEnumerable<Control> bottom,
            out Control[][] topColumns, out Control[][] bottomColumns)
         {
            if (maxHeight <= 0)
               throw new ArgumentOutOfRangeException("maxHeight", "The maxHeight argument " +
                  "must not be less than one.");
            if (basicSettings == null)
               throw new ArgumentNullException("basicSettings");
            if (top == null)
               throw new ArgumentNullException("top");
            if (bottom == null)
               throw new ArgumentNullException("bottom");

            var resultTop = new List<Control[]>();
            var resultBottom = new List<Control[]>();
            // Example: maxHeight 400 gives 264 pixels for top columns; the bottom group then gets
            // 400 minus the tallest top column.
            int maxHeightTop = Convert.ToInt32(maxHeight * 0.66);
            // Calculated after filling the top half
            int maxHeightBottom;
            int totalTopHeight = 0;
            int totalBottomHeight;

            List<Control> currentLine = new List<Control>(Controls.Count);
            int currentLineWidth = 0;
            int currentLineHeight = 0;
            int totalTopWidth = 0;
            int totalBottomWidth = 0;
            foreach (Control ctl in top)
            {
               if (ctl.Width > currentLineWidth)
                  currentLineWidth = ctl.Width;
               int additionalHeight = 0;
               if (currentLine.Count > 0)
               {
                  Padding lastMargin = currentLine.Last().Margin;
                  additionalHeight = lastMargin.Bottom + ctl.Margin.Top;
               }

               // A control whose height, together with the margins between it and the previous
               // control, would reach or exceed the limit opens a new column to the right.
               if (currentLineHeight + ctl.Height + additionalHeight < maxHeightTop)
               {
                  currentLineHeight += ctl.Height + additionalHeight;
               }
               else
               {
                  resultTop.Add(currentLine.ToArray());
                  if (currentLineHeight > totalTopHeight)
                     totalTopHeight = currentLineHeight;
                  currentLine = new List<Control>(Controls.Count);
                  currentLineHeight = ctl.Height;
                  totalTopWidth += currentLineWidth + columnSpacing;
                  currentLineWidth = ctl.Width;
               }

               currentLine.Add(ctl);
            }
            if (currentLine.Count > 0)
            {
               resultTop.Add(currentLine.ToArray());
               totalTopWidth += currentLineWidth + columnSpacing;
               if (currentLineHeight > totalTopHeight)
                  totalTopHeight = currentLineHeight;
            }

            {
               // Total width of the top columns without the spacing after the last column.
               int width = totalTopWidth - columnSpacing;
               {
                  // If the tallest top column is 200 of a 400-pixel limit, bottom columns may
                  // stack up to 200 pixels.
                  maxHeightBottom = maxHeight - totalTopHeight;
                  currentLine = new List<Control>(Controls.Count);
                  currentLineWidth = 0;
                  currentLineHeight = 0;
                  totalBottomHeight = 0;
                  totalBottomWidth = 0;

                  foreach (Control ctl in bottom)
                  {
                     if (ctl.Width > currentLineWidth)
                        currentLineWidth = ctl.Width;
                     int additionalHeight = 0;
                     if (currentLine.Count > 0)
                     {
                        Padding lastMargin = currentLine.Last().Margin;
                        additionalHeight = lastMargin.Bottom + ctl.Margin.Top;
                     }

                     if (currentLineHeight + ctl.Height + additionalHeight < maxHeightBottom)
                     {
                        currentLineHeight += ctl.Height + additionalHeight;
                     }
                     else
                     {
                        resultBottom.Add(currentLine.ToArray());
                        if (currentLineHeight > totalBottomHeight)
                           totalBottomHeight = currentLineHeight;
                        currentLine = new List<Control>(Controls.Count);
                        currentLineHeight = ctl.Height;
                        totalBottomWidth += currentLineWidth + columnSpacing;
                        currentLineWidth = ctl.Width;
                     }

                     currentLine.Add(ctl);
                  }
                  if (currentLine.Count > 0)
                  {
                     resultBottom.Add(currentLine.ToArray());
                     totalBottomWidth += currentLineWidth + columnSpacing;
                     if (currentLineHeight > totalBottomHeight)
                        totalBottomHeight = currentLineHeight;
                  }

                  int totalBottomWidthSav = totalBottomWidth - columnSpacing;

                  // The groups share the horizontal axis, so the width is the wider of the two
                  // sets of columns, while the heights add up because the top group sits above the
                  // bottom group.
                  MinimumSize = new Size(Math.Max(width, totalBottomWidthSav),
                     totalTopHeight + totalBottomHeight);

                  // Clears the right margin of every control in each group's last column.
                  if (resultTop.Count > 0)
                  {
                     foreach (Control ctl in resultTop.Last())
                     {
                        ctl.Margin = new Padding(ctl.Margin.Left, ctl.Margin.Top,
                           0, ctl.Margin.Bottom);
                     }
                  }

                  if (resultBottom.Count > 0)
                  {
                     foreach (Control ctl in resultBottom.Last())
                     {
                        ctl.Margin = new Padding(ctl.Margin.Left, ctl.Margin.Top,
                           0, ctl.Margin.Bottom);
                     }
                  }

                  // Clears the bottom margin of the lowest control in every column of both groups.
                  foreach (Control[] column in resultTop.Concat(resultBottom))
                  {
                     if (column.Length > 0)
                     {
                        Control ctl = column.Last();
                        ctl.Margin = new Padding(ctl.Margin.Left, ctl.Margin.Top,
                           ctl.Margin.Right, 0);
                     }
                  }

                  topColumns = resultTop.ToArray();
                  bottomColumns = resultBottom.ToArray();
               }
            }
         }

         /// <summary>
         /// Places top columns downward from y = 0 and bottom columns upward from the client's
         /// bottom edge; both sets start again at x = 0 and advance by the widest control of a
         /// column plus columnSpacing.
         /// </summary>
         protected override void OnResize(EventArgs eventargs)
         {
            if (topButtons == null || bottomButtons == null)
               return;

            if (!isResizing)
            {
               isResizing = true;

               // Lay out top side of control
               int left = 0;
               foreach (Control[] currentColumn in topButtons)
               {
                  int currentColumnWidth = 0;
                  // Guards Max, which would throw on an empty column.
                  if (currentColumn.Length > 0)
                  {
                     currentColumnWidth = currentColumn.Max(ctl => ctl.Width);
                  }
                  int top = 0;
                  for (int i = 0; i < currentColumn.Length; i++)
                  {
                     Control ctl = currentColumn[i];
                     ctl.Location = new Point(left, top);
                     top = ctl.Bottom + ctl.Margin.Bottom;
                     if (i < currentColumn.Length - 1)
                        top += currentColumn[i + 1].Margin.Top;
                  }

                  left += currentColumnWidth + columnSpacing;
               }

               // Lay out bottom side of control
               left = 0;
               foreach (Control[] currentColumn in bottomButtons)
               {
                  int currentColumnWidth = 0;
                  if (currentColumn.Length > 0)
                  {
                     currentColumnWidth = currentColumn.Max(ctl => ctl.Width);
                  }
                  // The bottom group is anchored to the current ClientSize.Height, so it follows
                  // the panel when the panel gets taller.
                  int top = ClientSize.Height;
                  // Iterating backward puts the last control of each bottom column against the
                  // bottom edge and stacks earlier ones above it.
                  for (int i = currentColumn.Length - 1; i >= 0; i--)
                  {
                     Control ctl = currentColumn[i];
                     top -= ctl.Height;
                     ctl.Location = new Point(left, top);
                     top -= ctl.Margin.Top;
                     if (i > 0)
                        top -= ctl.Margin.Top + currentColumn[i - 1].Margin.Bottom;
                  }

                  left += currentColumnWidth + columnSpacing;
               }

               isResizing = false;
            }

            base.OnResize(eventargs);
         }

         #endregion //Private Methods
      }

      /// <summary>
      /// Adapts a TextBox to IInputControlLink: Value is the box's Text, and Changed fires on
      /// TextChanged with this link as sender.
      /// </summary>
      private class StringInputLink : IInputControlLink
      {
         private readonly TextBox control;
         private EventHandler changed;

         public StringInputLink(TextBox control)
         {
            if (control == null)
               throw new ArgumentNullException("control");
            this.control = control;
            // The handler reads the changed field each time the text changes, so subscribers added
            // after construction are notified as well.
            control.TextChanged += (sender, e) =>
            {
               if (changed != null)
                  changed(this, new EventArgs());
            };
         }

         public object Value
         {
            get
            {
               return control.Text;
            }
            set
            {
               // Null becomes an empty string; any other object is shown through its ToString
               // result.
               control.Text = (value ?? "").ToString();
            }
         }

         /// <summary>
         /// Lock-free subscription: each attempt combines the handler into a snapshot of the field
         /// and publishes it with CompareExchange, retrying when another thread replaced the field
         /// in between, so concurrent adds or removes are not lost.
         /// </summary>
         public event EventHandler Changed
         {
            add
            {
               EventHandler oldval;
               EventHandler reg = changed;
               do
               {
                  oldval = reg;
                  EventHandler newval = (EventHandler)Delegate.Combine(oldval, value);
                  reg = System.Threading.Interlocked.CompareExchange(ref changed, newval, oldval);
               } while (reg != oldval);
            }
            remove
            {
               EventHandler oldval;
               EventHandler reg = changed;
               do
               {
                  oldval = reg;
                  EventHandler newval = (EventHandler)Delegate.Remove(oldval, value);
                  reg = System.Threading.Interlocked.CompareExchange(ref changed, newval, oldval);
               } while (reg != oldval);
            }
         }
      }

      /// <summary>
      /// Adapts a CheckBox to IInputControlLink: Value is the Checked state, and Changed fires on
      /// CheckedChanged.
      /// </summary>
      private class BooleanInputLink : IInputControlLink
      {
         private readonly CheckBox control;
         private EventHandler changed;

         public BooleanInputLink(CheckBox control)
         {
            if (control == null)
               throw new ArgumentNullException("control");
            this.control = control;
            control.CheckedChanged += (sender, e) =>
            {
               if (changed != null)
                  changed(this, new EventArgs());
            };
         }

         public object Value
         {
            get
            {
               return control.Checked;
            }
            set
            {
               // Only a boxed bool is accepted. Null or any other type raises ArgumentException
               // naming both the expected type and the actual one.
               if (value is bool)
               {
                  control.Checked = (bool)value;
               }
               else
                  throw new ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                     "{0} expected, but {1} assigned.", typeof(bool).FullName, value == null ?
                     "null" : value.GetType().FullName));
            }
         }

         /// <summary>
         /// Same compare-and-swap subscription scheme as StringInputLink.Changed.
         /// </summary>
         public event EventHandler Changed
         {
            add
            {
               EventHandler oldval;
               EventHandler reg = changed;
               do
               {
                  oldval = reg;
                  EventHandler newval = (EventHandler)Delegate.Combine(oldval, value);
                  reg = System.Threading.Interlocked.CompareExchange(ref changed, newval, oldval);
               } while (reg != oldval);
            }
            remove
            {
               EventHandler oldval;
               EventHandler reg = changed;
               do
               {
                  oldval = reg;
                  EventHandler newval = (EventHandler)Delegate.Remove(oldval, value);
                  reg = System.Threading.Interlocked.CompareExchange(ref changed, newval, oldval);
               } while (reg != oldval);
            }
         }
      }

      /// <summary>
      /// Adapts a NumericUpDown to IInputControlLink for whole numbers; Changed fires on
      /// ValueChanged.
      /// </summary>
      private class Int32InputLink : IInputControlLink
      {
         private readonly NumericUpDown control;
         private EventHandler changed;

         public Int32InputLink(NumericUpDown control)
         {
            if (control == null)
               throw new ArgumentNullException("control");
            this.control = control;
            control.ValueChanged += (sender, e) =>
            {
               if (changed != null)
                  changed(this, new EventArgs());
            };
         }

         public object Value
         {
            get
            {
               // The control holds a decimal; Convert.ToInt32 turns it back into an int, which is
               // exact because CreateInputControl sets DecimalPlaces to 0 for this editor.
               return Convert.ToInt32(control.Value);
            }
            set
            {
               if (value is int)
               {
                  // The int widens to decimal. A value outside the control's Minimum and Maximum
                  // makes NumericUpDown throw ArgumentOutOfRangeException.
                  control.Value = (int)value;
               }
               else
                  throw new ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                     "{0} expected, but {1} assigned.", typeof(int).FullName, value == null ?
                     "null" : value.GetType().FullName));
            }
         }

         public event EventHandler Changed
         {
            add
            {
               EventHandler oldval;
               EventHandler reg = changed;
               do
               {
                  oldval = reg;
                  EventHandler newval = (EventHandler)Delegate.Combine(oldval, value);
                  reg = System.Threading.Interlocked.CompareExchange(ref changed, newval, oldval);
               } while (reg != oldval);
            }
            remove
            {
               EventHandler oldval;
               EventHandler reg = changed;
               do
               {
                  oldval = reg;
                  EventHandler newval = (EventHandler)Delegate.Remove(oldval, value);
                  reg = System.Threading.Interlocked.CompareExchange(ref changed, newval, oldval);
               } while (reg != oldval);
            }
         }
      }

      /// <summary>
      /// Adapts a NumericUpDown to IInputControlLink for float values; Value converts between the
      /// control's decimal and float.
      /// </summary>
      private class SingleInputLink : IInputControlLink
      {
         private readonly NumericUpDown control;
         private EventHandler changed;

         public SingleInputLink(NumericUpDown control)
         {
            if (control == null)
               throw new ArgumentNullException("control");
            this.control = control;
            control.ValueChanged += (sender, e) =>
            {
               if (changed != null)
                  changed(this, new EventArgs());
            };
         }

         public object Value
         {
            get
            {
               return Convert.ToSingle(control.Value);
            }
            set
            {
               // Only a boxed float is accepted; a double or an int raises ArgumentException, and
               // a value outside the control's range is rejected by NumericUpDown.
               if (value is float)
               {
                  control.Value = Convert.ToDecimal((float)value);
               }
               else
                  throw new ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                     "{0} expected, but {1} assigned.", typeof(float).FullName, value == null ?
                     "null" : value.GetType().FullName));
            }
         }

         public event EventHandler Changed
         {
            add
            {
               EventHandler oldval;
               EventHandler reg = changed;
               do
               {
                  oldval = reg;
                  EventHandler newval = (EventHandler)Delegate.Combine(oldval, value);
                  reg = System.Threading.Interlocked.CompareExchange(ref changed, newval, oldval);
               } while (reg != oldval);
            }
            remove
            {
               EventHandler oldval;
               EventHandler reg = changed;
               do
               {
                  oldval = reg;
                  EventHandler newval = (EventHandler)Delegate.Remove(oldval, value);
                  reg = System.Threading.Interlocked.CompareExchange(ref changed, newval, oldval);
               } while (reg != oldval);
            }
         }
      }

      /// <summary>
      /// Adapts a ComboBox of enum list items to IInputControlLink. Translation between list items
      /// and values of T is left to EnumValue&lt;T&gt;.ValueOfListItem and IndexOfListItem, and
      /// Changed fires on SelectedIndexChanged.
      /// </summary>
      private class EnumInputLink<T> : IInputControlLink
      {
         private readonly ComboBox control;
         private EventHandler changed;

         public EnumInputLink(ComboBox control)
         {
            if (control == null)
               throw new ArgumentNullException("control");
            this.control = control;
            control.SelectedIndexChanged += (sender, e) =>
            {
               if (changed != null)
                  changed(this, new EventArgs());
            };
         }

         public object Value
         {
            get
            {
               // With no selection the getter returns default(T) instead of throwing.
               if (control.SelectedItem != null)
               {
                  return EnumValue<T>.ValueOfListItem(control.SelectedItem);
               }
               else
                  return default(T);
            }
            set
            {
               // Accepts a T, or null when T is a reference type; anything else, including null
               // for a value type, raises ArgumentException.
               if (value is T || (!typeof(T).IsValueType && value == null))
               {
                  control.SelectedIndex = EnumValue<T>.IndexOfListItem(control.Items, (T)value);
               }
               else
                  throw new ArgumentException(string.Format(System.Globalization.CultureInfo.InvariantCulture,
                     "{0} expected, but {1} assigned.", typeof(T).FullName, value == null ?
                     "null" : value.GetType().FullName));
            }
         }

         public event EventHandler Changed
         {
            add
            {
               EventHandler oldval;
               EventHandler reg = changed;
               do
               {
                  oldval = reg;
                  EventHandler newval = (EventHandler)Delegate.Combine(oldval, value);
                  reg = System.Threading.Interlocked.CompareExchange(ref changed, newval, oldval);
               } while (reg != oldval);
            }
            remove
            {
               EventHandler oldval;
               EventHandler reg = changed;
               do
               {
                  oldval = reg;
                  EventHandler newval = (EventHandler)Delegate.Remove(oldval, value);
                  reg = System.Threading.Interlocked.CompareExchange(ref changed, newval, oldval);
               } while (reg != oldval);
            }
         }
      }

      /// <summary>
      /// Builds the caption label, combo box and link for an EnumValue&lt;T&gt;, leaving the
      /// descriptor in Value. CreateInputControl creates it through reflection because T is known
      /// only at run time as the input's ValueType.
      /// </summary>
      private sealed class EnumInputFactory<T> : Container<InputControlDescriptor<Control>>
      {
         public EnumInputFactory(EnumValue<T> inputVal)
         {
            if (inputVal == null)
               throw new ArgumentNullException("inputVal");

            // UseMnemonic lets the access key in the caption move focus to the next control in tab
            // order, the combo box.
            Label lText = new Label
            {
               Text = WinFormsUtilities.GetAccessString(inputVal.Text),
               UseMnemonic = true,
               AutoSize = true,
               Enabled = inputVal.Enabled
            };
            if (inputVal.TextFont != null)
            {
               WinFormsFactory.CreateFontForControls(
                  inputVal.TextFont,
                  SystemFonts.DialogFont,
                  lText);
            }

            // DropDownList limits the user to the listed items.
            ComboBox cb = new ComboBox
            {
               DropDownStyle = ComboBoxStyle.DropDownList,
               Enabled = inputVal.Enabled
            };
            // Items come from ListItems, but the selection index is looked up in Values, so the
            // two lists must be in the same order for the index to match.
            cb.Items.AddRange(inputVal.ListItems.ToArray());
            cb.SelectedIndex = inputVal.Values.IndexOf(inputVal.InitialValue);
            if (inputVal.ValueFont != null)
            {
               WinFormsFactory.CreateFontForControls(
                  inputVal.ValueFont,
                  SystemFonts.DialogFont,
                  cb);
            }

            // The initial value is set again through the link, the same path later assignments
            // take.
            EnumInputLink<T> link = new EnumInputLink<T>(cb) { Value = inputVal.InitialValue };

            // The handler is kept in chg so the Disposed hook below can remove exactly this
            // delegate.
            PropertyChangedEventHandler chg;
            inputVal.PropertyChanged += chg = (sender, e) =>
            {
               // Each control is checked separately because the label and the combo box can be
               // disposed independently; only the caption text and the enabled state are mirrored.
               if (!lText.IsDisposed)
               {
                  if (e.IncludesProperty("Text"))
                  {
                     lText.Text = WinFormsUtilities.GetAccessString(inputVal.Text);
                  }
                  if (e.IncludesProperty("Enabled"))
                  {
                     lText.Enabled = inputVal.Enabled;
                  }
               }
               if (!cb.IsDisposed)
               {
                  if (e.IncludesProperty("Enabled"))
                  {
                     cb.Enabled = inputVal.Enabled;
                  }
               }
            };
            // Unsubscribing when the combo box is disposed stops the input value from holding on
            // to, and updating, controls that are gone.
            cb.Disposed += (sender, e) =>
            {
               inputVal.PropertyChanged -= chg;
            };

            Value = new InputControlDescriptor<Control>(inputVal, lText, cb, link);
         }
      }

      /// <summary>
      /// Wraps an editor according to the number of edit commands. With none, the editor is
      /// returned as is. With one, the editor shares a panel with a button docked on the right that
      /// shows the command's icon or "···" and invokes it. With more, a "···" button opens a menu
      /// with one entry per command.
      /// </summary>
      private class ValueEditFactory<T> : Container<Control>
      {
         private const string DefaultButtonText = "···";

         #region Constructors

         /// <summary>
         /// Created by AddEditCommands through reflection with T set to input.ValueType, so the
         /// input object must be a TypedInputValue of exactly that type for the constructor to be
         /// found.
         /// </summary>
         public ValueEditFactory(TypedInputValue<T> input, Control editorControl,
            IInputControlLink link)
         {
            if (input == null)
               throw new ArgumentNullException("input");
            if (editorControl == null)
               throw new ArgumentNullException("editorControl");
            if (link == null)
               throw new ArgumentNullException("link");

            switch (input.EditCommands.Count)
            {
               case 0:
                  Value = editorControl;
                  break;

               case 1:
                  var cmd = input.EditCommands[0];
                  Button editCommandControl = new Button { AutoSizeMode = AutoSizeMode.GrowAndShrink };
                  if (cmd.HasIcon)
                  {
                     editCommandControl.Image = (Image)WinFormsUtilities.LoadBitmap(cmd.Icon);
                  }
                  else
                  {
                     editCommandControl.Text = DefaultButtonText;
                  }
                  // The command receives the link, so an editor it opens can read and write the
                  // value through it.
                  editCommandControl.Click += (sender, e) =>
                  {
                     cmd.InvokeEditor(link);
                  };
                  // The button follows the editor's Enabled state, so enabling changes coming from
                  // PropertyChanged also reach the command button.
                  editorControl.EnabledChanged += (sender, e) =>
                  {
                     editCommandControl.Enabled = editorControl.Enabled;
                  };
                  // Starts in the input's own enabled state, since the EnabledChanged handler only
                  // reacts to later changes.
                  editCommandControl.Enabled = input.Enabled;

                  // The panel replaces the editor in the layout; the editor is moved into it at
                  // (0, 0).
                  Panel newParent = new Panel();
                  editorControl.Parent = newParent;
                  editorControl.Left = 0;
                  editorControl.Top = 0;
                  newParent.Height = editorControl.Height;
                  // Keeps the panel exactly as tall as the editor whenever the editor's size
                  // changes.
                  editorControl.SizeChanged += (sender, e) =>
                  {
                     if (editorControl.Height != newParent.Height)
                     {
                        newParent.Height = editorControl.Height;
                     }
                  };
                  editCommandControl.AutoSize = true;
                  editCommandControl.Parent = newParent;
                  // Docked right, the auto-sized button keeps its own width against the panel's
                  // right edge.
                  editCommandControl.Dock = DockStyle.Right;
                  // Initial width fits both controls side by side; the editor is then anchored
                  // left and right so it takes up any width the panel gains or loses while the
                  // button stays put.
                  newParent.Width = editorControl.Width + editCommandControl.Width;
                  editorControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                  Value = newParent;
                  break;

               default:
                  // Several commands share one button that opens a menu listing them.
                  Button btn = new Button();
                  btn.Text = DefaultButtonText;
                  btn.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                  ContextMenuStrip menu = new ContextMenuStrip();
                  btn.Click += (sender, e) =>
                  {
                     // The menu opens just below the button, aligned with its left edge and
                     // extending right and down.
                     menu.Show(btn, new Point(0, btn.Height), ToolStripDropDownDirection.BelowRight);
                  };
                  foreach (var currentCmd in input.EditCommands)
                  {
                     ToolStripMenuItem item = new ToolStripMenuItem();
                     if (currentCmd.HasIcon)
                     {
                        item.Image = (Image)WinFormsUtilities.LoadBitmap(currentCmd.Icon);
                     }
                     // A command without an icon or a display name gives a menu item with no image
                     // or no text.
                     if (currentCmd.HasDisplayName)
                     {
                        item.Text = WinFormsUtilities.GetAccessString(currentCmd.DisplayName);
                     }
                     menu.Items.Add(item);
                     // Each handler uses the currentCmd of its own iteration, so every menu item
                     // invokes its own command.
                     item.Click += (sender, e) =>
                     {
                        currentCmd.InvokeEditor(link);
                     };
                  }
                  // From here on the wrapping matches the single-command case, with the menu
                  // button in place of the command button.
                  editCommandControl = btn;
                  editCommandControl.Enabled = input.Enabled;
                  editorControl.EnabledChanged += (sender, e) =>
                  {
                     editCommandControl.Enabled = editorControl.Enabled;
                  };
                  newParent = new Panel();
                  editorControl.Parent = newParent;
                  editorControl.Left = 0;
                  editorControl.Top = 0;
                  newParent.Height = editorControl.Height;
                  editorControl.SizeChanged += (sender, e) =>
                  {
                     if (editorControl.Height != newParent.Height)
                     {
                        newParent.Height = editorControl.Height;
                     }
                  };
                  editCommandControl.AutoSize = true;
                  editCommandControl.Parent = newParent;
                  editCommandControl.Dock = DockStyle.Right;
                  newParent.Width = editorControl.Width + editCommandControl.Width;
                  editorControl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                  Value = newParent;
                  break;

            }
         }

         #endregion //Constructors
      }

      #endregion //Private Types

      #region Public Methods

      /// <summary>
      /// Creates a control that contains buttons defined by the given settings.
      /// </summary>
      /// <param name="settings">The settings for the button bar.</param>
      /// <param name="maxSize">The maximum size of the control in pixels.</param>
      /// <returns>A control that acts as a bar containing buttons as described by <paramref name="settings"/>
      /// with the exception that <see cref="DefaultButtonKind.Apply"/> is represented by a toggle
      /// button.</returns>
      public static Control CreateButtonBar(this DialogBoxSettings settings, Size maxSize)
      {
         // Uses WinFormsUtilities.DefaultBasicSettings and leaves out the created button controls.
         return CreateButtonBar(settings, WinFormsUtilities.DefaultBasicSettings, maxSize);
      }

      /// <summary>
      /// Creates a control that contains buttons defined by the given settings.
      /// </summary>
      /// <param name="settings">The settings for the button bar.</param>
      /// <param name="maxSize">The maximum size of the control in pixels.</param>
      /// <param name="buttons">Receives an array containing the button controls in their layout
      /// order.</param>
      /// <returns>A control that acts as a bar containing buttons as described by <paramref name="settings"/>
      /// with the exception that <see cref="DefaultButtonKind.Apply"/> is represented by a toggle
      /// button.</returns>
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "2#",
         Justification = "The context in which this method is usually called makes out the preferred choice.")]
      public static Control CreateButtonBar(this DialogBoxSettings settings, Size maxSize,
         out Control[] buttons)
      {
         // Same as the overload with BasicSettings, using WinFormsUtilities.DefaultBasicSettings.
         return CreateButtonBar(settings, WinFormsUtilities.DefaultBasicSettings, maxSize,
            out buttons);
      }

      /// <summary>
      /// Creates a control that contains buttons defined by the given settings.
      /// </summary>
      /// <param name="settings">The settings for the button bar.</param>
      /// <param name="basicSettings">The basic settings to use.</param>
      /// <param name="maxSize">The maximum size of the control in pixels.</param>
      /// <returns>A control that acts as a bar containing buttons as described by <paramref name="settings"/>
      /// with the exception that <see cref="DefaultButtonKind.Apply"/> is represented by a toggle
      /// button.</returns>
      public static Control CreateButtonBar(this DialogBoxSettings settings,
         BasicSettings basicSettings, Size maxSize)
      {
         // The button array is produced and dropped; callers needing the buttons use the out
         // overload.
         Control[] buttons;
         return CreateButtonBar(settings, basicSettings, maxSize, out buttons);
      }

      /// <summary>
      /// Creates a control that contains buttons defined by the given settings.
      /// </summary>
      /// <param name="settings">The definitions of the dialog box.</param>
      /// <param name="basicSettings">The basic settings to use.</param>
      /// <param name="maxSize">The maximum size of the control in pixels.</param>
      /// <param name="buttons">Receives an array containing the button controls in their layout
      /// order.</param>
      /// <returns>A control that acts as a bar containing buttons as described by <paramref name="settings"/>
      /// with the exception that <see cref="DefaultButtonKind.Apply"/> is represented by a toggle
      /// button.</returns>
      [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1021:AvoidOutParameters", MessageId = "3#",
         Justification = "The context in which this method is usually called makes out the preferred choice.")]
      public static Control CreateButtonBar(this DialogBoxSettings settings,
         BasicSettings basicSettings,
         Size maxSize, out Control[] buttons)
      {
         if (basicSettings == null)
            throw new ArgumentNullException("basicSettings");
         if (settings == null)
            throw new ArgumentNullException("settings");

         // With no buttons the result is an empty panel and an empty array; the layout value is
         // not checked in this case, so even an invalid layout does not throw.
         if (settings.ControlButtons.Count <= 0)
         {
            buttons = new Control[0];
            return new Panel { MinimumSize = new Size(0, 0),
               AutoSizeMode = AutoSizeMode.GrowAndShrink };
         }

         // ShowDetails is shown as a toggle only when no HideDetails button is defined. If
         // HideDetails is present, ShowDetails stays a plain push button.
         bool applyIsToggle = !settings.ControlButtons.ButtonKindList.Any(
            btnKind => btnKind == DefaultButtonKind.HideDetails);

         // Starts from the configured minimum button size and grows to the largest preferred width
         // and height of any button. Example: a minimum of 75×23 with preferred sizes 60×23 and
         // 110×25 ends at 110×25.
         Size minSize = WinFormsUtilities.GetMinButtonSize(basicSettings);
         var ctlList = new DefinedControl[settings.ControlButtons.Count];
         for (int i = 0; i < ctlList.Length; i++)
         {
            ButtonDef btn = settings.ControlButtons[i];
            Control currentCtl;
            if (applyIsToggle && btn.Kind == DefaultButtonKind.ShowDetails)
            {
               currentCtl = btn.CreateToggleControl(basicSettings);
            }
            else
            {
               currentCtl = btn.CreateControl(basicSettings);
            }
            // Buttons get spacing only on their right and bottom sides; the bar panels take their
            // line or column spacing from these margins and add no gap before a button's left or
            // top edge.
            currentCtl.Margin = new Padding(0, 0,
               Convert.ToInt32(basicSettings.AdjustedControlListSpacing),
               Convert.ToInt32(basicSettings.AdjustedControlListSpacing));
            if (minSize.Width < currentCtl.PreferredSize.Width)
            {
               Size pref = currentCtl.PreferredSize;
               minSize.Width = pref.Width;
            }
            if (minSize.Height < currentCtl.PreferredSize.Height)
            {
               minSize.Height = currentCtl.PreferredSize.Height;
            }

            ctlList[i] = new DefinedControl(currentCtl, btn);
         }
         // A second pass is needed because the common minimum size is known only after every
         // button has been measured; all buttons then get the same minimum size.
         foreach (var ctl in ctlList)
         {
            ctl.Control.MinimumSize = minSize;
         }
         // The array follows the order of settings.ControlButtons.
         buttons = (from btn in ctlList
                    select btn.Control).ToArray();

         switch (settings.ControlButtonLayout)
         {
            case ControlButtonLayout.BottomCenter:
               // All buttons go into one centred bar that wraps at maxSize.Width.
               return new HCenterButtonBar(maxSize.Width, basicSettings,
                  from btn in ctlList select btn.Control)
               {
                  Width = maxSize.Width
               };

            case ControlButtonLayout.BottomRight:
               // Buttons with a negative Group go to the left-aligned side; every Group of zero or
               // more goes to the right-aligned side.
               return new BottomButtonBar(maxSize.Width, basicSettings,
                  from btn in ctlList where btn.Definition.Group < 0 select btn.Control,
                  from btn in ctlList where btn.Definition.Group >= 0 select btn.Control)
               {
                  Width = maxSize.Width
               };

            case ControlButtonLayout.RightSide:
               // Here Group zero or above stacks at the top and negative groups at the bottom;
               // wrapping uses maxSize.Height, while the bar's Width is set to maxSize.Width.
               return new SideButtonBar(maxSize.Height, basicSettings,
                  from btn in ctlList where btn.Definition.Group >= 0 select btn.Control,
                  from btn in ctlList where btn.Definition.Group < 0 select btn.Control)
               {
                  Width = maxSize.Width
               };

            default:
               // Reached for any ControlButtonLayout value other than the three handled above.
               throw new ArgumentException("The control button layout of the passed " +
                  "settings object is invalid.");
         }
      }

      /// <summary>
      /// Creates a simple push button from the given parameters.
      /// </summary>
      /// <param name="settings">The button definition.</param>
      /// <param name="basicSettings">Global layout settings.</param>
      /// <returns>The new button.</returns>
      public static Button CreateControl(this ButtonDef settings, BasicSettings basicSettings)
      {
         if (settings == null)
            throw new ArgumentNullException("settings");
         if (basicSettings == null)
            throw new ArgumentNullException("basicSettings");

         // Auto-sizing with GrowAndShrink lets the button fit its content, while MinimumSize keeps
         // it from shrinking below the configured button size.
         Button ctl = new DefinedButton(basicSettings, settings)
         {
            MinimumSize = WinFormsUtilities.GetMinButtonSize(basicSettings),
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            AutoSize = true
         };
         return ctl;
      }

      /// <summary>
      /// Creates a simple push button from the given parameters.
      /// </summary>
      /// <param name="settings">The button definition.</param>
      /// <returns>The new button.</returns>
      public static Button CreateControl(this ButtonDef settings)
      {
         // Uses WinFormsUtilities.DefaultBasicSettings.
         return CreateControl(settings, WinFormsUtilities.DefaultBasicSettings);
      }

      /// <summary>
      /// Creates a toggle control from the given parameters.
      /// </summary>
      /// <param name="settings">The button definition.</param>
      /// <param name="basicSettings">Global layout settings.</param>
      /// <returns>The new button.</returns>
      public static CheckBox CreateToggleControl(this ButtonDef settings, BasicSettings basicSettings)
      {
         if (settings == null)
            throw new ArgumentNullException("settings");
         if (basicSettings == null)
            throw new ArgumentNullException("basicSettings");

         // The toggle variant is a CheckBox with centred content and the same minimum button size
         // as a push button.
         CheckBox ctl = new DefinedToggleButton(basicSettings, settings)
         {
            MinimumSize = WinFormsUtilities.GetMinButtonSize(basicSettings),
            TextAlign = ContentAlignment.MiddleCenter,
            AutoSize = true
         };
         return ctl;
      }

      /// <summary>
      /// Creates a toggle control from the given parameters.
      /// </summary>
      /// <param name="settings">The button definition.</param>
      /// <returns>The new button.</returns>
      public static CheckBox CreateToggleControl(this ButtonDef settings)
      {
         // Uses WinFormsUtilities.DefaultBasicSettings.
         return CreateToggleControl(settings, WinFormsUtilities.DefaultBasicSettings);
      }

      /// <summary>
      /// Creates a form provided with its caption.
      /// </summary>
      /// <param name="settings">The definition of the form.</param>
      /// <returns>The new form.</returns>
      public static ButtonForm CreateControl(this DialogBoxSettings settings)
      {
         if (settings == null)
            throw new ArgumentNullException("settings");

         // Only the title and a 10-pixel padding come from here; buttons and inputs are added by
         // the caller.
         ButtonForm result = new ButtonForm();
         result.Padding = new Padding(10);
         result.Text = settings.Title;
         return result;
      }

      /// <summary>
      /// Creates a <see cref="System.Drawing.Font"/> object from the given abstract font.
      /// </summary>
      /// <param name="font">The font description.</param>
      /// <param name="defaultFont">The font used when 
      /// font name and type is not specified in <paramref name="font"/>.</param>
      /// <returns>The font, which has to be disposed by the caller.</returns>
      public static Font CreateFont(this TwoLayeredGUI.Graphics.Font font, Font defaultFont)
      {
         if (font == null)
            throw new ArgumentNullException("font");
         if (defaultFont == null)
            throw new ArgumentNullException("defaultFont");

         // Bold and italic are separate flags and may be combined; neither set gives Regular.
         FontStyle fontStyle = FontStyle.Regular;
         if (font.Bold)
            fontStyle |= FontStyle.Bold;
         if (font.Italic)
            fontStyle |= FontStyle.Italic;
         // A missing name falls back to the default font's name, but FontType wins: Default always
         // uses the default font's name, and the generic types use the system's generic families.
         // Any other FontType keeps the name chosen here.
         string fontName = font.Name ?? defaultFont.Name;
         switch (font.FontType)
         {
            case GenericFont.Default:
               fontName = defaultFont.Name;
               break;
            case GenericFont.SansSerif:
               fontName = FontFamily.GenericSansSerif.Name;
               break;
            case GenericFont.Serif:
               fontName = FontFamily.GenericSerif.Name;
               break;
            case GenericFont.Monospace:
               fontName = FontFamily.GenericMonospace.Name;
               break;
         }
         try
         {
            // font.Size is read in points, regardless of the default font's unit.
            return new Font(fontName, font.Size, fontStyle, GraphicsUnit.Point);
         }
         catch (ArgumentException) // Probably invalid font name
         {
            // Falls back to a copy of the default font made by CloneTyped, so the caller owns and
            // must dispose the result in either case.
            return defaultFont.CloneTyped();
         }
      }

      /// <summary>
      /// Creates a <see cref="System.Drawing.Font"/> object from the given abstract font and
      /// associates it with the given controls. The resulting object must not be disposed by
      /// the callees, but will be disposed automatically when any one of the controls get
      /// disposed.
      /// </summary>
      /// <param name="font">The font description.</param>
      /// <param name="defaultFont">The font used when 
      /// font name and type is not specified in <paramref name="font"/>.</param>
      /// <param name="control">A control. When this control is disposed, the font will also be
      /// disposed.</param>
      /// <param name="moreControls">More controls. When any one of these controls is disposed,
      /// the font will also be disposed.</param>
      /// <returns>The font that has been associated with the controls.</returns>
      public static Font CreateFontForControls(this TwoLayeredGUI.Graphics.Font font, Font defaultFont,
         Control control, params Control[] moreControls)
      {
         // font and defaultFont are checked by CreateFont below, which throws
         // ArgumentNullException for either.
         if (control == null)
            throw new ArgumentNullException("control");
         if (moreControls == null)
            throw new ArgumentNullException("moreControls");
         if (moreControls.Contains(null))
            throw new ArgumentNullException("The moreControls array contained a null element.", (Exception)null);

         // One Font instance is shared by all the given controls.
         Font result = font.CreateFont(defaultFont);
         control.Font = result;
         foreach (Control ctl in moreControls)
         {
            ctl.Font = result;
         }
         // Disposal is tied to the Disposed event of control. The handler detaches the font from
         // every listed control still showing it and then disposes it.
         control.Disposed += (sender, e) =>
         {
            // When the font is disposed first, it also removes all references on the controls.
            // In that special case, we can skip manual disposal on controls that may be already
            // disposed.
            // Multithreaded access is not handled, but such a scenario would be
            // incorrect anyways.
            if (control.Font == result)
            {
               control.Font = null;
            }
            foreach (Control ctl in moreControls)
            {
               if (ctl.Font == result)
               {
                  ctl.Font = null;
               }
            }
            result.Dispose();
         };
         return result;
      }

      /// <summary>
      /// Returns the control representation of the given value.
      /// </summary>
      /// <param name="input">The input value definition.</param>
      /// <param name="customControlFactory">A delegate that creates a custom control for the input
      /// value, which must not return null.</param>
      /// <returns>The control representing the input value.</returns>
      public static InputControlDescriptor<Control> CreateInputControl(this InputValue input,
         InputControlFactoryFunc<Control> customControlFactory)
      {
         if (input == null)
            throw new ArgumentNullException("input");

         InputControlDescriptor<Control> result;

         // Each built-in kind makes its own controls and link; Enum goes through a reflected
         // factory and any other kind goes to customControlFactory. Every result then passes
         // through AddEditCommands.
         switch (input.Kind)
         {
            case ValueKind.String:
               {
                  // A separate caption label, with its access key leading to the text box that
                  // follows it.
                  Label lText = new Label
                  {
                     Text = WinFormsUtilities.GetAccessString(input.Text),
                     UseMnemonic = true,
                     AutoSize = true,
                     Enabled = input.Enabled
                  };
                  if (input.TextFont != null)
                  {
                     WinFormsFactory.CreateFontForControls(
                        input.TextFont,
                        SystemFonts.DialogFont,
                        lText);
                  }

                  TextBox tbText = new TextBox
                  {
                     AutoSize = true,
                     Enabled = input.Enabled
                  };
                  if (input.ValueFont != null)
                  {
                     WinFormsFactory.CreateFontForControls(
                        input.ValueFont,
                        SystemFonts.DialogFont,
                        tbText);
                  }
                  // Routing the initial value through the link applies the same null-to-empty rule
                  // as later assignments; the cast throws InvalidCastException if a String-kind
                  // input is not a StringValue.
                  var link = new StringInputLink(tbText)
                  {
                     Value = ((StringValue)input).InitialValue
                  };

                  PropertyChangedEventHandler chg;
                  // Mirrors caption text and enabled state from the input onto the controls,
                  // checking each control for disposal separately.
                  input.PropertyChanged += chg = (sender, e) =>
                  {
                     if (!lText.IsDisposed)
                     {
                        if (e.IncludesProperty("Text"))
                        {
                           lText.Text = WinFormsUtilities.GetAccessString(input.Text);
                        }
                        if (e.IncludesProperty("Enabled"))
                        {
                           lText.Enabled = input.Enabled;
                        }
                     }
                     if (!tbText.IsDisposed)
                     {
                        if (e.IncludesProperty("Enabled"))
                        {
                           tbText.Enabled = input.Enabled;
                        }
                     }
                  };
                  // Only the editor's disposal removes the handler; disposing the label alone
                  // leaves it subscribed.
                  tbText.Disposed += (sender, e) =>
                  {
                     input.PropertyChanged -= chg;
                  };

                  result = new InputControlDescriptor<Control>(input, lText, tbText, link);
               }
               break;

            case ValueKind.Boolean:
               {
                  // The check box shows the caption itself, so there is no separate label, and the
                  // descriptor is built without one.
                  CheckBox cBoolean = new CheckBox
                  {
                     AutoSize = true,
                     Text = WinFormsUtilities.GetAccessString(input.Text),
                     Enabled = input.Enabled
                  };
                  if (input.TextFont != null)
                  {
                     WinFormsFactory.CreateFontForControls(
                        input.TextFont,
                        SystemFonts.DialogFont,
                        cBoolean);
                  }

                  PropertyChangedEventHandler chg;
                  input.PropertyChanged += chg = (sender, e) =>
                  {
                     if (!cBoolean.IsDisposed)
                     {
                        if (e.IncludesProperty("Text"))
                        {
                           cBoolean.Text = WinFormsUtilities.GetAccessString(input.Text);
                        }
                        if (e.IncludesProperty("Enabled"))
                        {
                           cBoolean.Enabled = input.Enabled;
                        }
                     }
                  };
                  cBoolean.Disposed += (sender, e) =>
                  {
                     input.PropertyChanged -= chg;
                  };

                  // The link is created after the PropertyChanged hookup here, unlike the other
                  // kinds; a non-bool InitialValue would fail in the link's setter.
                  var link = new BooleanInputLink(cBoolean)
                  {
                     Value = ((BooleanValue)input).InitialValue
                  };

                  result = new InputControlDescriptor<Control>(input, cBoolean, link);
               }
               break;

            case ValueKind.Int32:
               {
                  Label lText = new Label
                  {
                     Text = WinFormsUtilities.GetAccessString(input.Text),
                     UseMnemonic = true,
                     AutoSize = true,
                     Enabled = input.Enabled
                  };
                  if (input.TextFont != null)
                  {
                     WinFormsFactory.CreateFontForControls(
                        input.TextFont,
                        SystemFonts.DialogFont,
                        lText);
                  }

                  // Throws InvalidCastException if an Int32-kind input is not an Int32Value.
                  Int32Value int32In = (Int32Value)input;
                  // Minimum and Maximum are set before the link assigns the initial value, so the
                  // value is checked against the input's range rather than the control's default
                  // range, which would otherwise make some valid values throw.
                  NumericUpDown udInt = new NumericUpDown
                  {
                     AutoSize = true,
                     DecimalPlaces = 0,
                     Minimum = int32In.MinValue,
                     Maximum = int32In.MaxValue,
                     Enabled = input.Enabled
                  };
                  if (input.ValueFont != null)
                  {
                     WinFormsFactory.CreateFontForControls(
                        input.ValueFont,
                        SystemFonts.DialogFont,
                        udInt);
                  }

                  var link = new Int32InputLink(udInt)
                  {
                     Value = int32In.InitialValue
                  };

                  PropertyChangedEventHandler chg;
                  input.PropertyChanged += chg = (sender, e) =>
                  {
                     if (!lText.IsDisposed)
                     {
                        if (e.IncludesProperty("Text"))
                        {
                           lText.Text = WinFormsUtilities.GetAccessString(input.Text);
                        }
                        if (e.IncludesProperty("Enabled"))
                        {
                           lText.Enabled = input.Enabled;
                        }
                     }
                     if (!udInt.IsDisposed)
                     {
                        if (e.IncludesProperty("Enabled"))
                        {
                           udInt.Enabled = input.Enabled;
                        }
                     }
                  };
                  udInt.Disposed += (sender, e) =>
                  {
                     input.PropertyChanged -= chg;
                  };

                  result = new InputControlDescriptor<Control>(input, lText, udInt, link);
               }
               break;

            case ValueKind.Single:
               {
                  Label lText = new Label
                  {
                     Text = WinFormsUtilities.GetAccessString(input.Text),
                     UseMnemonic = true,
                     AutoSize = true,
                     Enabled = input.Enabled
                  };
                  if (input.TextFont != null)
                  {
                     WinFormsFactory.CreateFontForControls(
                        input.TextFont,
                        SystemFonts.DialogFont,
                        lText);
                  }

                  SingleValue singleIn = (SingleValue)input;
                  // DecimalPlaces sets how many decimals are shown. The float limits pass through
                  // Convert.ToDecimal, which throws OverflowException for values beyond the
                  // decimal range.
                  NumericUpDown udSingle = new NumericUpDown
                  {
                     AutoSize = true,
                     DecimalPlaces = singleIn.SignificantDecimalPlaces,
                     Minimum = Convert.ToDecimal(singleIn.MinValue),
                     Maximum = Convert.ToDecimal(singleIn.MaxValue),
                     Enabled = input.Enabled
                  };
                  if (input.ValueFont != null)
                  {
                     WinFormsFactory.CreateFontForControls(
                        input.ValueFont,
                        SystemFonts.DialogFont,
                        udSingle);
                  }

                  // As with Int32, the range is already set when the initial value is assigned.
                  var link = new SingleInputLink(udSingle)
                  {
                     Value = singleIn.InitialValue
                  };

                  PropertyChangedEventHandler chg;
                  input.PropertyChanged += chg = (sender, e) =>
                  {
                     if (!lText.IsDisposed)
                     {
                        if (e.IncludesProperty("Text"))
                        {
                           lText.Text = WinFormsUtilities.GetAccessString(input.Text);
                        }
                        if (e.IncludesProperty("Enabled"))
                        {
                           lText.Enabled = input.Enabled;
                        }
                     }
                     if (!udSingle.IsDisposed)
                     {
                        if (e.IncludesProperty("Enabled"))
                        {
                           udSingle.Enabled = input.Enabled;
                        }
                     }
                  };
                  udSingle.Disposed += (sender, e) =>
                  {
                     input.PropertyChanged -= chg;
                  };

                  result = new InputControlDescriptor<Control>(input, lText, udSingle, link);
               }
               break;

            case ValueKind.Enum:
               {
                  // Closes EnumInputFactory over the input's runtime value type; the input must be
                  // an EnumValue of that type, or no matching constructor is found.
                  Type @this = typeof(EnumInputFactory<>).MakeGenericType(input.ValueType);
                  Container<InputControlDescriptor<Control>> factory =
                     (Container<InputControlDescriptor<Control>>)Activator.CreateInstance(
                        @this, input);
                  // The factory's constructor has already built everything, so only its Value is
                  // kept.
                  result = factory.Value;
               }
               break;

            default:
               // Custom kinds need a factory. A missing factory, or one that returns null, raises
               // ArgumentException.
               if (customControlFactory == null)
                  throw new ArgumentException("input is a custom value, but customControlFactory is null.");
               result = customControlFactory(new InputControlFactoryArgs(input, null));
               if (result == null)
                  throw new ArgumentException("The customControlFactory function returned null.");
               break;
         }

         // Every descriptor, custom ones included, gets its EditorControl replaced by the wrapped
         // version; the caption and the link stay unchanged.
         result.EditorControl = AddEditCommands(input, result.EditorControl, result.Link);
         return result;
      }

      /// <summary>
      /// Returns the control representations of the given enumeration of values.
      /// </summary>
      /// <param name="values">The enumeration of input value definitions.</param>
      /// <param name="customControlFactory">A delegate that creates a custom control for the input
      /// value, which must not return null.</param>
      /// <returns>The controls representing the input values, in order of their appearance
      /// in <paramref name="values"/>.</returns>
      public static InputControlDescriptor<Control>[] CreateInputControls(
         this IEnumerable<InputValue> values, InputControlFactoryFunc<Control> customControlFactory)
      {
         if (values == null)
            throw new ArgumentNullException("values");
         // Enumerates values once; a null element raises ArgumentNullException, and any controls
         // built for earlier elements are discarded with the partial result.
         InputValue[] arrValues = values.ToArray();

         InputControlDescriptor<Control>[] result = new InputControlDescriptor<Control>[arrValues.Length];
         for (int i = 0; i < arrValues.Length; i++)
         {
            InputValue currentInput = arrValues[i];
            if (currentInput == null)
               throw new ArgumentNullException("One of the elements of values was null.", (Exception)null);

            var currentControl = currentInput.CreateInputControl(customControlFactory);

            // result[i] belongs to the i-th input, so the output keeps the input order.
            result[i] = currentControl;
         }
         return result;
      }

      #endregion //Public Methods

      #region Private Methods

      /// <summary>
      /// Picks the edit-command wrapping for an editor by creating ValueEditFactory for the input's
      /// runtime value type. With no edit commands it returns the editor unchanged.
      /// </summary>
      private static Control AddEditCommands(InputValue input, Control editorControl,
         IInputControlLink link)
      {
         if (input == null)
            throw new ArgumentNullException("input");
         if (editorControl == null)
            throw new ArgumentNullException("editorControl");
         if (link == null)
            throw new ArgumentNullException("link");

         // The constructor arguments must match (TypedInputValue<ValueType>, Control,
         // IInputControlLink); otherwise Activator.CreateInstance finds no constructor and throws.
         Type @this = typeof(ValueEditFactory<>).MakeGenericType(input.ValueType);
         Container<Control> factory = (Container<Control>)Activator.CreateInstance(
            @this, input, editorControl, link);
         return factory.Value;
      }

      #endregion //Private Methods
   }
}
