/*
 * Builds the sample window for the WinForms frontend: a tab control whose pages open message
 * boxes, input boxes, progress dialogs, wizards, file and directory dialogs and simple dialogs,
 * plus an interactive flow layout demo. The constructor fills most pages through
 * CreateButtonPanel, which turns title and action pairs into a two-column grid of buttons. Each
 * button calls one of the click methods, and each of those hands a description from Example to a
 * TwoLayeredGUI.WinForms widget. On the FlowView page, FlowManager places random items from
 * Example using FlowSizeProvider, stores them in flowItemsWithPositions, and DrawFlowItems paints
 * them on a double-buffered panel. Size, splitter, orientation and alignment changes all rerun
 * UpdateFlowItems, while mouse movement only changes selectedItem and repaints.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using TwoLayeredGUI.Samples.SampleCore;
using TwoLayeredGUI.FlowView;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.Wizard;
using TwoLayeredGUI.WinForms;
using TwoLayeredGUI.WinForms.FlowView;
using System.Linq;
using TwoLayeredGUI.WinForms.Graphics;
using TwoLayeredGUI.WinForms.Wizard;
using TwoLayeredGUI.WinForms.FileSystem;
using FlowItem = TwoLayeredGUI.Samples.SampleCore.Example.FlowItem;
using Person = TwoLayeredGUI.Samples.SampleCore.Example.Person;
using Font = System.Drawing.Font;

namespace TwoLayeredGUI.Samples.SampleWinFormsFrontend
{
    /// <summary>
    /// Main window; the flow demo state below is shared by the paint, mouse and layout handlers and
    /// is replaced as a whole on each layout pass.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Current random item set; it is replaced only by RefreshFlowItems, and UpdateFlowItems
        /// does nothing while it is null.
        /// </summary>
        private FlowItem[] flowItems;
        /// <summary>
        /// Placement result for flowItems at the current panel size, orientation and alignment; it
        /// is read by painting and hit testing.
        /// </summary>
        private FlowItemWithPosition<FlowItem>[] flowItemsWithPositions;
        /// <summary>
        /// Item under the mouse, compared by reference with entries of flowItemsWithPositions; it
        /// is painted lime with before and after outlines.
        /// </summary>
        private FlowItemWithPosition<FlowItem> selectedItem;
        
        private readonly FlowPanel flowPanel = new FlowPanel { Dock = DockStyle.Fill };
        /// <summary>
        /// One manager serves the whole demo, so changing its Orientation or Alignment affects both
        /// later placement and the drawing code that reads Orientation.
        /// </summary>
        private readonly FlowManager<FlowItem> flowManager = new FlowManager<FlowItem> { ItemSpacing = 2, LineSpacing = 3 };
        
        public MainForm()
        {
            // Must run first: it creates the tab pages and the split container that the following
            // steps add controls to.
            InitializeComponent();

            // Measures "Gg" so that the height includes both ascender and descender, and uses it
            // as the line height in the shared default settings.
            using (System.Drawing.Graphics g = CreateGraphics())
            {
                Graphics.BasicSettings basicSettings = WinFormsUtilities.DefaultBasicSettings;
                SizeF textSize = g.MeasureString("Gg", SystemFonts.DialogFont);
                basicSettings.LineHeight = textSize.Height;
            }

            // Every CreateButtonPanel call lays out its buttons in two columns in the order given,
            // left to right then top to bottom.
            tpMessageBox.Controls.Add(
                CreateButtonPanel(
                    new ExampleButton("Simple Message Box", bSimpleMessageBoxClick),
                    new ExampleButton("Question", bQuestionClick),
                    new ExampleButton("Exception", bExceptionClick),
                    new ExampleButton("Exception as a Warning", bExceptionAsWarningClick),
                    new ExampleButton("With many Buttons", bWithManyButtonsClick),
                    new ExampleButton("Long message text", bLongMessageClick),
                    new ExampleButton("Question with buttons on the side", bQuestionWithButtonsOnSideClick)));

            tpInputBox.Controls.Add(
                CreateButtonPanel(
                    new ExampleButton("Simple Input Box", bSimpleInputBoxClick),
                    new ExampleButton("Several Fields", bSeveralFieldsInputBoxClick),
                    new ExampleButton("Various Value Types", bVariousTypesInputBoxClick),
                    new ExampleButton("Validated Values", bValidatedValuesInputBoxClick),
                    new ExampleButton("Multiple Fonts", bMultiFontInputBoxClick),
                    new ExampleButton("Unique Values", bUniqueValuesInputBoxClick),
                    new ExampleButton("Edit Commands", bEditCommandsInputBoxClick)));

            tpProgressDialog.Controls.Add(
                CreateButtonPanel(
                    new ExampleButton("Without Details", bWithoutDetailsProgressClick),
                    new ExampleButton("With Details", bWithDetailsProgressClick),
                    new ExampleButton("Non-modally", bNonModalProgressClick),
                    new ExampleButton("With Button", bWithButtonProgressClick)));

            tpWizard.Controls.Add(
                CreateButtonPanel(
                    new ExampleButton("Hello World", bHelloWorldWzClick),
                    new ExampleButton("Person", bPersonWzClick),
                    new ExampleButton("Person List", bPersonListWzClick),
                    new ExampleButton("Progress Page", bProgressPageWzClick)));

            tpFileSystem.Controls.Add(
                CreateButtonPanel(
                    new ExampleButton("Open File Dialog", bOpenFileDialogClick),
                    new ExampleButton("Save File Dialog", bSaveFileDialogClick),
                    new ExampleButton("Open Files Dialog", bOpenFilesDialogClick),
                    new ExampleButton("Save Files Dialog", bSaveFilesDialogClick),
                    new ExampleButton("Select Directory Dialog", bSelectDirectoryClick)));

            tpSimpleDialogs.Controls.Add(
                CreateButtonPanel(
                    new ExampleButton("Dialog Elements", bSimpleDialogsElementsClick),
                    new ExampleButton("Images", bSimpleDialogsImagesClick)));

            // Runs last because it parents the flow panel into splitPanel, which
            // InitializeComponent creates.
            InitializeFlowView();
        }

        #region MessageBox Tab

        /// <summary>
        /// Each method in this region passes a prebuilt message description from Example to the
        /// WinForms message box; the description alone decides text, icon and buttons.
        /// </summary>
        private void bSimpleMessageBoxClick()
        {
            TwoLayeredGUI.WinForms.MessageBox.Show(Example.GetHelloWorldMessage());
        }

        private void bQuestionClick()
        {
            TwoLayeredGUI.WinForms.MessageBox.Show(Example.GetConfirmationMessage());
        }

        private void bExceptionClick()
        {
            TwoLayeredGUI.WinForms.MessageBox.Show(Example.GetExceptionMessage());
        }

        private void bExceptionAsWarningClick()
        {
            TwoLayeredGUI.WinForms.MessageBox.Show(Example.GetExceptionWarning());
        }

        private void bWithManyButtonsClick()
        {
            TwoLayeredGUI.WinForms.MessageBox.Show(Example.GetMessageWithManyButtons());
        }

        private void bLongMessageClick()
        {
            TwoLayeredGUI.WinForms.MessageBox.Show(Example.GetLongMessage());
        }

        private void bQuestionWithButtonsOnSideClick()
        {
            // Shows the confirmation message variant whose buttons are placed beside the text
            // rather than below it.
            TwoLayeredGUI.WinForms.MessageBox.Show(Example.GetConfirmationMessageWithButtonsOnSide());
        }

        #endregion

        #region InputBox Tab

        /// <summary>
        /// Each input box method receives the entered values through the out array, but none of
        /// them reads the array afterward.
        /// </summary>
        private void bSimpleInputBoxClick()
        {
            object[] values;
            InputBox.Show(Example.GetHelloWorldInput(), out values);
        }

        private void bSeveralFieldsInputBoxClick()
        {
            object[] values;
            InputBox.Show(Example.GetNameInput(), out values);
        }

        private void bVariousTypesInputBoxClick()
        {
            object[] values;
            InputBox.Show(Example.GetMultiTypeInput(), out values);
        }

        private void bValidatedValuesInputBoxClick()
        {
            object[] values;
            InputBox.Show(Example.GetValidatedInput(), out values);
        }

        private void bMultiFontInputBoxClick()
        {
            object[] values;
            InputBox.Show(Example.GetMultiFontInput(), out values);
        }

        private void bUniqueValuesInputBoxClick()
        {
            object[] values;
            InputBox.Show(Example.GetUniqueValuesInput(), out values);
        }

        private void bEditCommandsInputBoxClick()
        {
            object[] values;
            // This example alone needs a GUIProvider, which Example uses to build the edit
            // commands offered in the box.
            InputBox.Show(Example.GetEditCommandsInput(new GUIProvider()), out values);
        }

        #endregion

        #region ProgressDialog Tab

        private void bWithoutDetailsProgressClick()
        {
            // The controller is created from a description and then runs Example.WorkWithProgress;
            // the generic argument and the final null are the type and value of the state handed
            // to the work.
            IProgressDialogController ctrl = ProgressDialog.Create(Example.GetProgressWithoutDetails());
            ctrl.ShowDialog<object>(Example.WorkWithProgress, null);
        }

        private void bWithDetailsProgressClick()
        {
            IProgressDialogController ctrl = ProgressDialog.Create(Example.GetProgressWithDetails());
            // Same work as the previous example; only the description differs, adding the details
            // display.
            ctrl.ShowDialog<object>(Example.WorkWithProgress, null);
        }

        private void bNonModalProgressClick()
        {
            IProgressDialogController ctrl = ProgressDialog.Create(Example.GetProgressWithDetails());
            // Show returns without waiting for the dialog, so this click handler ends while the
            // work is still running.
            ctrl.Show<object>(Example.WorkWithProgress, null);
        }

        private void bWithButtonProgressClick()
        {
            IProgressDialogController ctrl = ProgressDialog.Create(Example.GetProgressWithButton());
            // The closed event reports through Completed whether the work ran to the end or was
            // cancelled with the dialog's button, and the handler shows a message for either case.
            ctrl.ProgressDialogClosed +=
                (s, ea) => TwoLayeredGUI.WinForms.MessageBox.Show("The operation was " + (ea.Completed ? "completed" : "canceled") + ".");
            ctrl.ShowDialog<object>(Example.WorkWithProgress, null);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            // Releases components only when called from Dispose, not from a finalizer, as the
            // standard WinForms pattern requires.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tpSimpleDialogs = new System.Windows.Forms.TabPage();
            System.Windows.Forms.TableLayoutPanel tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.GroupBox gAlignment = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.rbStart = new System.Windows.Forms.RadioButton();
            this.rbCenter = new System.Windows.Forms.RadioButton();
            this.rbEnd = new System.Windows.Forms.RadioButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpMessageBox = new System.Windows.Forms.TabPage();
            this.tpInputBox = new System.Windows.Forms.TabPage();
            this.tpProgressDialog = new System.Windows.Forms.TabPage();
            this.tpFlowView = new System.Windows.Forms.TabPage();
            this.layoutFlowView = new System.Windows.Forms.TableLayoutPanel();
            this.rbHFlowView = new System.Windows.Forms.RadioButton();
            this.rbVFlowView = new System.Windows.Forms.RadioButton();
            this.splitPanel = new System.Windows.Forms.SplitContainer();
            this.bRegenerateFlowItems = new System.Windows.Forms.Button();
            this.tpWizard = new System.Windows.Forms.TabPage();
            this.tpFileSystem = new System.Windows.Forms.TabPage();
            tableLayoutPanel4.SuspendLayout();
            gAlignment.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpFlowView.SuspendLayout();
            this.layoutFlowView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel)).BeginInit();
            this.splitPanel.Panel2.SuspendLayout();
            this.splitPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.ColumnCount = 1;
            tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel4.Controls.Add(gAlignment, 0, 0);
            tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 2;
            tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel4.Size = new System.Drawing.Size(176, 190);
            tableLayoutPanel4.TabIndex = 0;
            // 
            // gAlignment
            // 
            gAlignment.AutoSize = true;
            gAlignment.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            gAlignment.Controls.Add(this.tableLayoutPanel5);
            gAlignment.Dock = System.Windows.Forms.DockStyle.Fill;
            gAlignment.Location = new System.Drawing.Point(3, 3);
            gAlignment.Name = "gAlignment";
            gAlignment.Size = new System.Drawing.Size(170, 88);
            gAlignment.TabIndex = 0;
            gAlignment.TabStop = false;
            gAlignment.Text = "Alignment";
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.AutoSize = true;
            this.tableLayoutPanel5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel5.ColumnCount = 1;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.rbStart, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.rbCenter, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.rbEnd, 0, 2);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 3;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 33.33333F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(164, 69);
            this.tableLayoutPanel5.TabIndex = 0;
            // 
            // rbStart
            // 
            this.rbStart.AutoSize = true;
            this.rbStart.Checked = true;
            this.rbStart.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbStart.Location = new System.Drawing.Point(3, 3);
            this.rbStart.Name = "rbStart";
            this.rbStart.Size = new System.Drawing.Size(158, 17);
            this.rbStart.TabIndex = 0;
            this.rbStart.TabStop = true;
            this.rbStart.Text = "Start";
            this.rbStart.UseVisualStyleBackColor = true;
            this.rbStart.CheckedChanged += new EventHandler(this.RbAlignmentChanged);
            // 
            // rbCenter
            // 
            this.rbCenter.AutoSize = true;
            this.rbCenter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbCenter.Location = new System.Drawing.Point(3, 26);
            this.rbCenter.Name = "rbCenter";
            this.rbCenter.Size = new System.Drawing.Size(158, 17);
            this.rbCenter.TabIndex = 1;
            this.rbCenter.Text = "Center";
            this.rbCenter.UseVisualStyleBackColor = true;
            this.rbCenter.CheckedChanged += new EventHandler(this.RbAlignmentChanged);
            // 
            // rbEnd
            // 
            this.rbEnd.AutoSize = true;
            this.rbEnd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbEnd.Location = new System.Drawing.Point(3, 49);
            this.rbEnd.Name = "rbEnd";
            this.rbEnd.Size = new System.Drawing.Size(158, 17);
            this.rbEnd.TabIndex = 2;
            this.rbEnd.Text = "End";
            this.rbEnd.UseVisualStyleBackColor = true;
            this.rbEnd.CheckedChanged += new EventHandler(this.RbAlignmentChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tpMessageBox);
            this.tabControl1.Controls.Add(this.tpInputBox);
            this.tabControl1.Controls.Add(this.tpProgressDialog);
            this.tabControl1.Controls.Add(this.tpFlowView);
            this.tabControl1.Controls.Add(this.tpWizard);
            this.tabControl1.Controls.Add(this.tpFileSystem);
            this.tabControl1.Controls.Add(this.tpSimpleDialogs);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(10, 10);
            this.tabControl1.Multiline = true;
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(398, 284);
            this.tabControl1.SizeMode = System.Windows.Forms.TabSizeMode.FillToRight;
            this.tabControl1.TabIndex = 1;
            // 
            // tpMessageBox
            // 
            this.tpMessageBox.Location = new System.Drawing.Point(4, 40);
            this.tpMessageBox.Name = "tpMessageBox";
            this.tpMessageBox.Padding = new System.Windows.Forms.Padding(3);
            this.tpMessageBox.Size = new System.Drawing.Size(390, 240);
            this.tpMessageBox.TabIndex = 0;
            this.tpMessageBox.Text = "MessageBox";
            this.tpMessageBox.UseVisualStyleBackColor = true;
            // 
            // tpInputBox
            // 
            this.tpInputBox.Location = new System.Drawing.Point(4, 22);
            this.tpInputBox.Name = "tpInputBox";
            this.tpInputBox.Padding = new System.Windows.Forms.Padding(3);
            this.tpInputBox.Size = new System.Drawing.Size(390, 258);
            this.tpInputBox.TabIndex = 1;
            this.tpInputBox.Text = "InputBox";
            this.tpInputBox.UseVisualStyleBackColor = true;
            // 
            // tpProgressDialog
            // 
            this.tpProgressDialog.Location = new System.Drawing.Point(4, 22);
            this.tpProgressDialog.Name = "tpProgressDialog";
            this.tpProgressDialog.Padding = new System.Windows.Forms.Padding(3);
            this.tpProgressDialog.Size = new System.Drawing.Size(390, 258);
            this.tpProgressDialog.TabIndex = 2;
            this.tpProgressDialog.Text = "ProgressDialog";
            this.tpProgressDialog.UseVisualStyleBackColor = true;
            // 
            // tpFlowView
            // 
            this.tpFlowView.Controls.Add(this.layoutFlowView);
            this.tpFlowView.Location = new System.Drawing.Point(4, 22);
            this.tpFlowView.Name = "tpFlowView";
            this.tpFlowView.Padding = new System.Windows.Forms.Padding(3);
            this.tpFlowView.Size = new System.Drawing.Size(390, 258);
            this.tpFlowView.TabIndex = 3;
            this.tpFlowView.Text = "FlowView";
            this.tpFlowView.UseVisualStyleBackColor = true;
            // 
            // layoutFlowView
            // 
            this.layoutFlowView.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutFlowView.ColumnCount = 2;
            this.layoutFlowView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutFlowView.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.layoutFlowView.Controls.Add(this.rbHFlowView, 0, 0);
            this.layoutFlowView.Controls.Add(this.rbVFlowView, 1, 0);
            this.layoutFlowView.Controls.Add(this.splitPanel, 0, 1);
            this.layoutFlowView.Controls.Add(this.bRegenerateFlowItems, 0, 2);
            this.layoutFlowView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutFlowView.Location = new System.Drawing.Point(3, 3);
            this.layoutFlowView.Name = "layoutFlowView";
            this.layoutFlowView.RowCount = 3;
            this.layoutFlowView.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutFlowView.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutFlowView.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.layoutFlowView.Size = new System.Drawing.Size(384, 252);
            this.layoutFlowView.TabIndex = 0;
            // 
            // rbHFlowView
            // 
            this.rbHFlowView.AutoSize = true;
            this.rbHFlowView.Checked = true;
            this.rbHFlowView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbHFlowView.Location = new System.Drawing.Point(3, 3);
            this.rbHFlowView.Name = "rbHFlowView";
            this.rbHFlowView.Size = new System.Drawing.Size(186, 17);
            this.rbHFlowView.TabIndex = 0;
            this.rbHFlowView.TabStop = true;
            this.rbHFlowView.Text = "Flow horizontally";
            this.rbHFlowView.UseVisualStyleBackColor = true;
            this.rbHFlowView.CheckedChanged += new EventHandler(this.RbHFlowViewCheckedChanged);
            // 
            // rbVFlowView
            // 
            this.rbVFlowView.AutoSize = true;
            this.rbVFlowView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbVFlowView.Location = new System.Drawing.Point(195, 3);
            this.rbVFlowView.Name = "rbVFlowView";
            this.rbVFlowView.Size = new System.Drawing.Size(186, 17);
            this.rbVFlowView.TabIndex = 1;
            this.rbVFlowView.TabStop = true;
            this.rbVFlowView.Text = "Flow vertically";
            this.rbVFlowView.UseVisualStyleBackColor = true;
            this.rbVFlowView.CheckedChanged += new EventHandler(this.RbVFlowViewCheckedChanged);
            // 
            // splitPanel
            // 
            this.splitPanel.BorderStyle = BorderStyle.Fixed3D;
            this.layoutFlowView.SetColumnSpan(this.splitPanel, 2);
            this.splitPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitPanel.Location = new System.Drawing.Point(3, 26);
            this.splitPanel.Name = "splitPanel";
            // 
            // splitPanel.Panel2
            // 
            this.splitPanel.Panel2.Controls.Add(tableLayoutPanel4);
            this.splitPanel.Size = new System.Drawing.Size(378, 194);
            this.splitPanel.SplitterDistance = 194;
            this.splitPanel.TabIndex = 2;
            this.splitPanel.SplitterMoved += new SplitterEventHandler(this.SplitPanelSplitterMoved);
            // 
            // bRegenerateFlowItems
            // 
            this.bRegenerateFlowItems.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.layoutFlowView.SetColumnSpan(this.bRegenerateFlowItems, 2);
            this.bRegenerateFlowItems.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bRegenerateFlowItems.Location = new System.Drawing.Point(3, 226);
            this.bRegenerateFlowItems.Name = "bRegenerateFlowItems";
            this.bRegenerateFlowItems.Size = new System.Drawing.Size(378, 23);
            this.bRegenerateFlowItems.TabIndex = 3;
            this.bRegenerateFlowItems.Text = "Regenerate Flow Items";
            this.bRegenerateFlowItems.UseVisualStyleBackColor = true;
            this.bRegenerateFlowItems.Click += new EventHandler(this.BRegenerateFlowItemsClick);
            // 
            // tpWizard
            // 
            this.tpWizard.Location = new System.Drawing.Point(4, 22);
            this.tpWizard.Name = "tpWizard";
            this.tpWizard.Padding = new System.Windows.Forms.Padding(3);
            this.tpWizard.Size = new System.Drawing.Size(390, 258);
            this.tpWizard.TabIndex = 4;
            this.tpWizard.Text = "Wizard";
            this.tpWizard.UseVisualStyleBackColor = true;
            // 
            // tpFileSystem
            // 
            this.tpFileSystem.Location = new System.Drawing.Point(4, 22);
            this.tpFileSystem.Name = "tpFileSystem";
            this.tpFileSystem.Padding = new System.Windows.Forms.Padding(3);
            this.tpFileSystem.Size = new System.Drawing.Size(390, 258);
            this.tpFileSystem.TabIndex = 5;
            this.tpFileSystem.Text = "File System";
            this.tpFileSystem.UseVisualStyleBackColor = true;
            // 
            // tpSimpleDialogs
            // 
            this.tpSimpleDialogs.Location = new System.Drawing.Point(4, 40);
            this.tpSimpleDialogs.Name = "tpSimpleDialogs";
            this.tpSimpleDialogs.Padding = new System.Windows.Forms.Padding(3);
            this.tpSimpleDialogs.Size = new System.Drawing.Size(390, 240);
            this.tpSimpleDialogs.TabIndex = 6;
            this.tpSimpleDialogs.Text = "Simple Dialogs";
            this.tpSimpleDialogs.UseVisualStyleBackColor = true;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 304);
            this.Controls.Add(this.tabControl1);
            this.Name = "MainForm";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.Text = "SampleWinFormsFrontend";
            tableLayoutPanel4.ResumeLayout(false);
            tableLayoutPanel4.PerformLayout();
            gAlignment.ResumeLayout(false);
            gAlignment.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tpFlowView.ResumeLayout(false);
            this.layoutFlowView.ResumeLayout(false);
            this.layoutFlowView.PerformLayout();
            this.splitPanel.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitPanel)).EndInit();
            this.splitPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Designer-managed fields; the tab pages and the flow demo controls among them are used by
        /// the hand-written code in this class.
        /// </summary>
        private IContainer components;
        private TabPage tpSimpleDialogs;
        private TabPage tpFileSystem;
        private TabPage tpWizard;
        private RadioButton rbEnd;
        private RadioButton rbCenter;
        private RadioButton rbStart;
        private TableLayoutPanel tableLayoutPanel5;
        private Button bRegenerateFlowItems;
        /// <summary>
        /// Panel1 hosts flowPanel and Panel2 hosts the alignment options; the splitter position
        /// sets the flow panel's length along the flow.
        /// </summary>
        private SplitContainer splitPanel;
        private RadioButton rbVFlowView;
        private RadioButton rbHFlowView;
        private TableLayoutPanel layoutFlowView;
        private TabPage tpFlowView;
        private TabPage tpProgressDialog;
        private TabPage tpInputBox;
        private TabPage tpMessageBox;
        private TabControl tabControl1;

        #region FileSystem Tab

        /// <summary>
        /// Each file system example shows the chosen path in a message box and shows nothing when
        /// the dialog returns null.
        /// </summary>
        private void bOpenFileDialogClick()
        {
            string path = TwoLayeredGUI.WinForms.FileSystem.FileDialog.SelectFile(Example.GetOpenFileDialog());
            if (path != null)
            {
                TwoLayeredGUI.WinForms.MessageBox.Show(path);
            }
        }

        private void bSaveFileDialogClick()
        {
            string path = TwoLayeredGUI.WinForms.FileSystem.FileDialog.SelectFile(Example.GetSaveFileDialog());
            if (path != null)
            {
                TwoLayeredGUI.WinForms.MessageBox.Show(path);
            }
        }
        
        private void bOpenFilesDialogClick()
        {
            string[] paths = TwoLayeredGUI.WinForms.FileSystem.FileDialog.SelectFiles(Example.GetOpenFileDialog());
            if (paths != null)
            {
                // Joins the paths with newlines; an empty array shows "-" instead, because
                // Aggregate without a seed throws on an empty sequence.
                TwoLayeredGUI.WinForms.MessageBox.Show(paths.Length > 0 ? paths.Aggregate((previous, item) => previous + "\n" + item) : "-");
            }
        }

        private void bSaveFilesDialogClick()
        {
            string[] paths = TwoLayeredGUI.WinForms.FileSystem.FileDialog.SelectFiles(Example.GetSaveFileDialog());
            if (paths != null)
            {
                // Same display as the multi-open example, used here for the save dialog
                // description.
                TwoLayeredGUI.WinForms.MessageBox.Show(paths.Length > 0 ? paths.Aggregate((previous, item) => previous + "\n" + item) : "-");
            }
        }
        
        private void bSelectDirectoryClick()
        {
            // Directory selection uses its own dialog class and description, but treats a null
            // result the same way as the file dialogs do.
            string path = DirectoryDialog.SelectDirectory(Example.GetDirectoryDialog());
            if (path != null)
            {
                TwoLayeredGUI.WinForms.MessageBox.Show(path);
            }
        }

        #endregion

        /// <summary>
        /// Panel used as the flow demo canvas; double buffering lets every mouse-move Refresh
        /// repaint without visible flicker.
        /// </summary>
        private class FlowPanel : Panel
        {
            public FlowPanel()
            {
                DoubleBuffered = true;
            }
        }

        #region FlowView Tab

        /// <summary>
        /// Connects the canvas handlers before giving it a parent and items. A resize raised while
        /// docking into Panel1 reaches UpdateFlowItems while flowItems is still null, so nothing is
        /// placed until RefreshFlowItems runs.
        /// </summary>
        private void InitializeFlowView()
        {
            flowPanel.SizeChanged += FlowPanelSizeChanged;
            flowPanel.Paint += FlowPanelPaint;
            // Clears the highlight when the pointer leaves the panel, repainting only if something
            // was highlighted.
            flowPanel.MouseLeave += (sender, e) =>
                                    {
                                        if (selectedItem != null)
                                        {
                                            selectedItem = null;
                                            flowPanel.Refresh();
                                        }
                                    };
            // Finds the first placed item whose complete rectangle contains the pointer.
            // Re-entering the highlighted item or moving over empty space changes nothing, so the
            // highlight only moves when another item is entered.
            flowPanel.MouseMove += (sender, e) =>
                                   {
                                       bool needsRedraw = false;
                                       foreach (FlowItemWithPosition<FlowItem> item in flowItemsWithPositions)
                                       {
                                           if (item.GetCompleteRectangle().Contains(e.Location))
                                           {
                                               if (item == selectedItem)
                                               {
                                                   break;
                                               }
                                               selectedItem = item;
                                               needsRedraw = true;
                                               break;
                                           }
                                       }
                                       if (needsRedraw)
                                       {
                                           flowPanel.Refresh();
                                       }
                                   };

            // Setting Parent is what puts the panel into the split container's first pane, where
            // its Fill dock sizes it.
            flowPanel.Parent = splitPanel.Panel1;

            RefreshFlowItems();
        }

        /// <summary>
        /// Shared by drawing and measuring so that both use the same title font; callers own and
        /// dispose the returned font.
        /// </summary>
        private static Font CreateItemTitleFont()
        {
            return new Font(FontFamily.GenericSansSerif, 6F, GraphicsUnit.Point);
        }

        /// <summary>
        /// Paints each placed fragment: a background, optional line-break bars, the item index, the
        /// part blocks and, for the selected item, its before and after rectangles. Coordinates are
        /// shifted by offset.
        /// </summary>
        private void DrawFlowItems(IEnumerable<FlowItemWithPosition<FlowItem>> items, System.Drawing.Graphics graphics, Point offset)
        {
            Brush unselectedBackground = Brushes.Yellow;
            Brush selectedBackground = Brushes.Lime;
            Brush emptyLineBrush = Brushes.Gray;
            Brush lightBlockBrush = Brushes.Cyan;
            Brush darkBlockBrush = Brushes.AliceBlue;

            using (Font itemTitleFont = CreateItemTitleFont())
            {
                // Height of one title line; the part blocks are drawn below the title (horizontal
                // flow) or after it (vertical flow).
                int textLineHeight = Convert.ToInt32(graphics.MeasureString("Gg", itemTitleFont).Height);

                foreach (FlowItemWithPosition<FlowItem> item in items)
                {
                    bool selected = item == selectedItem;

                    Rectangle rect = item.GetRectangle();
                    rect.Offset(offset);

                    graphics.FillRectangle(selected ? selectedBackground : unselectedBackground, rect);

                    // An item can be split across lines into part ranges, so the break-before bar
                    // goes only on the fragment that starts at part 0, on its leading edge for the
                    // current orientation.
                    if (item.Item.Item.ForceLineBreakBefore && item.Item.FirstPart == 0)
                    {
                        if (flowManager.Orientation == FlowOrientation.Horizontal)
                        {
                            graphics.FillRectangle(emptyLineBrush, rect.Left, rect.Top, 3, rect.Height);
                        }
                        else
                        {
                            graphics.FillRectangle(emptyLineBrush, rect.Left, rect.Top, rect.Width, 3);
                        }
                    }
                    // The break-after bar is drawn only on the fragment that ends with the item's
                    // last part, 3 pixels wide on its trailing edge.
                    if (item.Item.Item.ForceLineBreakAfter && item.Item.LastPart == item.Item.Item.PartCount - 1)
                    {
                        if (flowManager.Orientation == FlowOrientation.Horizontal)
                        {
                            graphics.FillRectangle(emptyLineBrush, rect.Right - 3, rect.Top, 3, rect.Height);
                        }
                        else
                        {
                            graphics.FillRectangle(emptyLineBrush, rect.Left, rect.Bottom - 3, rect.Width, 3);
                        }
                    }

                    graphics.DrawString(item.Item.Item.Index.ToString(), itemTitleFont, Brushes.Gray, rect.Left + 1, rect.Top + 1);

                    // Running coordinate along the flow direction: x in horizontal flow, and y
                    // below the title line in vertical flow.
                    int partLabelTop;

                    if (flowManager.Orientation == FlowOrientation.Horizontal)
                    {
                        partLabelTop = rect.Left + 2;
                    }
                    else
                    {
                        partLabelTop = rect.Top + 2 + textLineHeight;
                    }

                    // Draws this fragment's parts in sequence and alternates the two brushes by
                    // part parity. For example, parts 2 to 4 get cyan, alice blue, cyan.
                    for (int part = item.Item.FirstPart; part <= item.Item.LastPart; ++part)
                    {
                        Example.FlowItemPartSize partSize = item.Item.Item[part];

                        if (flowManager.Orientation == FlowOrientation.Horizontal)
                        {
                            graphics.FillRectangle(part % 2 == 0 ? lightBlockBrush : darkBlockBrush,
                                                   partLabelTop,
                                                   rect.Top + 2 + textLineHeight,
                                                   partSize.Width,
                                                   partSize.Height);
                        }
                        else
                        {
                            // In vertical flow a part's Width runs along the flow (down) and its
                            // Height across it, so the two are swapped when drawing.
                            graphics.FillRectangle(part % 2 == 0 ? lightBlockBrush : darkBlockBrush,
                                                   rect.Left + 2,
                                                   partLabelTop,
                                                   partSize.Height,
                                                   partSize.Width);
                        }

                        // Advances by the part's Width in both orientations. Starting at Left+2
                        // with widths 10 and 20, the blocks begin at Left+2 and Left+12.
                        partLabelTop += partSize.Width;
                    }

                    if (selected)
                    {

                        graphics.DrawRectangle(Pens.Blue, item.GetBeforeRectangle());
                        graphics.DrawRectangle(Pens.Red, item.GetAfterRectangle());
                    }
                }
            }
        }

        /// <summary>
        /// Clears to white first, so a repaint removes the previous highlight before the items are
        /// drawn again.
        /// </summary>
        private void FlowPanelPaint(object sender, PaintEventArgs e)
        {
            e.Graphics.FillRectangle(Brushes.White, flowPanel.ClientRectangle);

            if (flowItemsWithPositions != null)
            {
                DrawFlowItems(flowItemsWithPositions, e.Graphics, new Point(0, 0));
            }
        }

        private void BRegenerateFlowItemsClick(object sender, EventArgs e)
        {
            RefreshFlowItems();
        }

        /// <summary>
        /// Creates a new random set and drops the old placement before laying out again.
        /// </summary>
        private void RefreshFlowItems()
        {
            flowItems = Example.CreateRandomFlowItems();
            flowItemsWithPositions = null;
            UpdateFlowItems();
        }

        /// <summary>
        /// Lays out the current items with the line length taken from the panel's width for
        /// horizontal flow and from its height for vertical flow. A new size provider is made for
        /// each pass, and the panel is repainted afterward.
        /// </summary>
        private void UpdateFlowItems()
        {
            if (flowItems != null)
            {
                flowItemsWithPositions = flowManager.PlaceItems(flowManager.Orientation == FlowOrientation.Horizontal ? flowPanel.Width : flowPanel.Height,
                                                                new FlowSizeProvider(flowPanel, flowManager),
                                                                flowItems);
                flowPanel.Refresh();
            }
        }

        /// <summary>
        /// Supplies FlowManager with item sizes in pixels that match what DrawFlowItems paints.
        /// </summary>
        private class FlowSizeProvider : IFlowSizeProvider<FlowItem>
        {
            private readonly Control canvas;
            private readonly FlowManager<FlowItem> flowManager;
            /// <summary>
            /// Only valid between BeginMeasuring and EndMeasuring; EndMeasuring disposes it.
            /// </summary>
            private System.Drawing.Graphics canvasGraphics;
            private int textLineHeight;

            /// <summary>
            /// Both arguments are required; the manager is kept so that sizes can follow its
            /// current Orientation.
            /// </summary>
            public FlowSizeProvider(Control canvas, FlowManager<FlowItem> flowManager)
            {
                if (canvas == null)
                {
                    throw new ArgumentNullException("canvas");
                }
                if (flowManager == null)
                {
                    throw new ArgumentNullException("flowManager");
                }
                this.canvas = canvas;
                this.flowManager = flowManager;
            }

            /// <summary>
            /// Must precede the size queries, because they add textLineHeight, which is computed
            /// here and rounded up to whole pixels.
            /// </summary>
            public void BeginMeasuring()
            {
                canvasGraphics = canvas.CreateGraphics();
                using (Font itemTitleFont = CreateItemTitleFont())
                {
                    textLineHeight = Convert.ToInt32(Math.Ceiling(canvasGraphics.MeasureString("Gg", itemTitleFont).Height));
                }
            }

            public void EndMeasuring()
            {
                canvasGraphics.Dispose();
            }

            /// <summary>
            /// Length along the flow: 4 pixels of padding plus the widths of parts firstPart to
            /// lastPart, plus a title line in vertical flow. For example, widths 10 and 20 give 34
            /// in horizontal flow.
            /// </summary>
            public double GetItemMinLength(FlowItem item, int firstPart, int lastPart)
            {
                int sum = 4;
                for (int part = firstPart; part <= lastPart; ++part)
                {
                    sum += item[part].Width;
                }
                if (flowManager.Orientation == FlowOrientation.Vertical)
                {
                    sum += textLineHeight;
                }
                return sum;
            }

            /// <summary>
            /// Size across the line: the largest part height, but at least 4, plus a title line in
            /// horizontal flow. For example, heights 10 and 7 give 10 + textLineHeight.
            /// </summary>
            public double GetItemMinSizeInLine(FlowItem item, int firstPart, int lastPart)
            {
                int sum = 4;
                for (int part = firstPart; part <= lastPart; ++part)
                {
                    sum = Math.Max(sum, item[part].Height);
                }
                if (flowManager.Orientation == FlowOrientation.Horizontal)
                {
                    sum += textLineHeight;
                }
                return sum;
            }
        }

        /// <summary>
        /// Moving the splitter resizes the flow panel, so the items are placed again for the new
        /// line length.
        /// </summary>
        private void SplitPanelSplitterMoved(object sender, SplitterEventArgs e)
        {
            UpdateFlowItems();
        }

        /// <summary>
        /// Horizontal flow puts the split panes side by side, so the splitter controls the flow
        /// panel's width, which is the line length.
        /// </summary>
        private void RbHFlowViewCheckedChanged(object sender, EventArgs e)
        {
            splitPanel.Orientation = System.Windows.Forms.Orientation.Vertical;
            flowManager.Orientation = FlowOrientation.Horizontal;
            UpdateFlowItems();
        }

        /// <summary>
        /// Vertical flow stacks the panes, so the splitter then controls the panel's height, which
        /// is used as the line length.
        /// </summary>
        private void RbVFlowViewCheckedChanged(object sender, EventArgs e)
        {
            splitPanel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            flowManager.Orientation = FlowOrientation.Vertical;
            UpdateFlowItems();
        }

        /// <summary>
        /// Wizard sidebar with a vertical gradient from alice blue to navy and a logo drawn from an
        /// embedded MainForm resource.
        /// </summary>
        private class WizardSideBarPainter : GradientBackgroundPainter<IWizardPage>
        {
            public WizardSideBarPainter() : base(Color.AliceBlue, Color.Navy, TwoLayeredGUI.Graphics.Orientation.Vertical)
            {
            }

            public override void FillRectangle(System.Drawing.Graphics g, Rectangle rect, IWizardPage page)
            {
                base.FillRectangle(g, rect, page);

                using (Bitmap bmp = new Bitmap(typeof(MainForm), "TLGWizardLogo"))
                {
                    // Centres the logo horizontally and uses the same margin from the top. For
                    // example, a width of 100 and a logo of 64 give 18 on both axes.
                    int top = (rect.Width - bmp.Width) / 2;
                    g.DrawImageUnscaled(bmp, top, top);
                }
            }
        }

        #endregion

        /// <summary>
        /// Any size change of the canvas, including one caused by the window, re-runs layout.
        /// </summary>
        private void FlowPanelSizeChanged(object sender, EventArgs e)
        {
            UpdateFlowItems();
        }

        /// <summary>
        /// Reads all three radio buttons, so the result does not depend on which button raised the
        /// event. Layout is redone each time the event fires.
        /// </summary>
        private void RbAlignmentChanged(object sender, EventArgs e)
        {
            if (rbStart.Checked)
            {
                flowManager.Alignment = FlowAlignment.Start;
            }
            else if (rbCenter.Checked)
            {
                flowManager.Alignment = FlowAlignment.Center;
            }
            else if (rbEnd.Checked)
            {
                flowManager.Alignment = FlowAlignment.End;
            }
            UpdateFlowItems();
        }

        #region Misc

        /// <summary>
        /// Builds a fill-docked grid with two equal columns and equal-height rows. A null array or
        /// a null element is rejected before any control is made.
        /// </summary>
        private static Control CreateButtonPanel(params ExampleButton[] buttons)
        {
            if (buttons == null)
            {
                throw new ArgumentNullException("buttons");
            }
            if (buttons.Contains(null))
            {
                throw new ArgumentNullException("buttons contained a null element.", (Exception)null);
            }

            const int COLUMNS = 2;

            TableLayoutPanel table = new TableLayoutPanel { AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink, Dock = DockStyle.Fill };
            // The row count is the ceiling of buttons/2; for 7 buttons that is 3 + 1 = 4 rows.
            table.SetTableSize(COLUMNS, buttons.Length / COLUMNS + (buttons.Length % COLUMNS == 0 ? 0 : 1), () => new ColumnStyle(SizeType.Percent, 1), () => new RowStyle(SizeType.Percent, 1));

            for (int i = 0; i < buttons.Length; ++i)
            {
                ExampleButton btnDesc = buttons[i];
                Button b = new Button { Text = btnDesc.Title, Dock = DockStyle.Fill, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                // btnDesc is declared inside the loop, so each lambda captures its own button
                // description.
                b.Click += (sender, e) => btnDesc.ExecuteAction();
                // Fills row by row; for example, button 6 goes to column 0, row 3.
                table.Controls.Add(b, i % COLUMNS, i / COLUMNS);
            }

            return table;
        }

        /// <summary>
        /// Both simple dialog examples pass a WinForms GUIProvider to Example, which builds and
        /// shows the dialog through it.
        /// </summary>
        private void bSimpleDialogsElementsClick()
        {
            Example.ShowPersonDialog(new GUIProvider());
        }

        private void bSimpleDialogsImagesClick()
        {
            Example.ShowImagesDialog(new GUIProvider());
        }

        #endregion
        
        #region Wizard Tab

        /// <summary>
        /// Each wizard example creates a dialog with the shared sidebar painter and disposes it
        /// when the wizard ends.
        /// </summary>
        private void bHelloWorldWzClick()
        {
            using (WizardDialog<string> winForm = new WizardDialog<string> { SideBarBackground = new WizardSideBarPainter() })
            {
                // LaunchWizard returns true when the wizard was completed and false when it was
                // cancelled; the empty string is the data the wizard works on.
                if (winForm.LaunchWizard(Example.GetHelloWorldWizard(), ""))
                {
                    TwoLayeredGUI.WinForms.MessageBox.Show("Wizard completed.");
                }
                else
                {
                    TwoLayeredGUI.WinForms.MessageBox.Show("Wizard canceled.");
                }
            }
        }

        private void bPersonWzClick()
        {
            using (WizardDialog<Person> winForm = new WizardDialog<Person> { SideBarBackground = new WizardSideBarPainter() })
            {
                // Uses LaunchWinFormsWizard with a new Person as data, and ignores the result.
                winForm.LaunchWinFormsWizard(Example.GetPersonWizard(), new Person());
            }
        }

        private void bPersonListWzClick()
        {
            List<Person> persons = new List<Person>();
            using (WizardDialog<IList<Person>> winForm = new WizardDialog<IList<Person>> { SideBarBackground = new WizardSideBarPainter() })
            {
                // The list is the wizard's data, so the count read after completion includes the
                // persons added on its pages.
                if (winForm.LaunchWizard(Example.GetPersonListWizard(), persons))
                {
                    TwoLayeredGUI.WinForms.MessageBox.ShowInformation("{0} person(s) were defined.", persons.Count);
                }
            }
        }
        
        private void bProgressPageWzClick()
        {
            using (WizardDialog<object> winForm = new WizardDialog<object> { Title = "Progress Wizard", SideBarBackground = new WizardSideBarPainter() })
            {
                // A plain new object is the data for the working wizard; only completion or
                // cancellation is reported.
                if (winForm.LaunchWizard(Example.GetWorkingWizard(), new object()))
                {
                    TwoLayeredGUI.WinForms.MessageBox.Show("Wizard completed.");
                }
                else
                {
                    TwoLayeredGUI.WinForms.MessageBox.Show("Wizard canceled.");
                }
            }
        }

        #endregion
    }
}
