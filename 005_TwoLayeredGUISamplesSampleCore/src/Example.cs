#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Reflection;
using System.Text;

using TwoLayeredGUI.FileSystem;
using TwoLayeredGUI.Graphics;
using TwoLayeredGUI.SimpleDialogs;
using TwoLayeredGUI.ValueInput;
using TwoLayeredGUI.ValueInput.Validators;
using TwoLayeredGUI.Wizard;
using TwoLayeredGUI.FlowView;

using TwoLayeredGUI.ValueInput.Commands;
using TwoLayeredGUI.GUIProviderExtension;

using System.Globalization;

#endregion

// This file actually consists of more than the name 'Example.cs' suggests. Parts of one file are often put into
// new files, especially when dealing with a larger code base. To keep this sample project small, however, everything is in one file.

namespace TwoLayeredGUI.Samples.SampleCore
{
    /// <summary>
    /// Provides sample code.
    /// </summary>
    public static class Example
    {
        #region Messages

        /// <summary>
        /// Gets settings of a message box with a 'Hello world!' message.
        /// </summary>
        public static MessageBoxSettings GetHelloWorldMessage()
        {
            var result = new MessageBoxSettings(
                MessageBoxSettings.Information,
                "Hello World!",
                ButtonDef.OkButton);
            return result;
        }

        /// <summary>
        /// Gets settings of a message box with a Yes/No-question and a remember choice checkbox.
        /// </summary>
        public static MessageBoxSettings GetConfirmationMessage()
        {
            var result = new MessageBoxSettings(
                MessageBoxSettings.Confirmation,
                "Do you really want to answer this question?",
                ButtonDef.YesButton, ButtonDef.NoButton);
            result.Headline = "You have encountered a question.";
            result.ControlButtonLayout = ControlButtonLayout.BottomCenter;
            result.CanRememberChoice = true;
            return result;
        }

        private static int DoSomeWork(int lastValue)
        {
            // Integer division throws DivideByZeroException once lastValue reaches 0, so this
            // recursion always ends in an exception for any positive start value; the callers rely
            // on that to obtain a real exception with a stack trace.
            int result = 42 / lastValue;
            // There is no base case: the recursion keeps descending until the division above
            // fails. Starting at 5, the calls compute 42/5, 42/4, 42/3, 42/2 and 42/1, and the
            // call with 0 throws; a negative start value never reaches 0 and recurses until the
            // stack overflows.
            DoSomeWork(lastValue - 1);
            return result;
        }

        /// <summary>
        /// Gets settings of a message box with an exception message.
        /// </summary>
        public static MessageBoxSettings GetExceptionMessage()
        {
            try
            {
                // This call never returns normally for a positive argument, so the return of null
                // below is not reached in practice.
                DoSomeWork(5);
                return null;
            }
            catch (Exception exception)
            {
                return new MessageBoxSettings(exception);
            }
        }

        /// <summary>
        /// Gets settings of a message box with a warning signaling that an exception has occurred.
        /// </summary>
        public static MessageBoxSettings GetExceptionWarning()
        {
            try
            {
                // As above, DoSomeWork(3) throws at its fourth level of recursion, which lands in
                // the catch block.
                DoSomeWork(3);
                return null;
            }
            catch (Exception exception)
            {
                // HideDetails is set to false so the exception details are shown from the start.
                MessageBoxSettings result = new MessageBoxSettings(MessageBoxSettings.Warning, exception)
                {
                    HideDetails = false
                };
                return result;
            }
        }

        /// <summary>
        /// Gets settings of a message box containing many buttons.
        /// </summary>
        public static MessageBoxSettings GetMessageWithManyButtons()
        {
            var result = new MessageBoxSettings(
                "Message",
                "This message box contains awfully many buttons.",
                ButtonDef.OkButton, ButtonDef.CancelButton,
                ButtonDef.SaveButton, ButtonDef.DiscardButton,
                ButtonDef.FinishButton, ButtonDef.AbortButton,
                ButtonDef.IgnoreButton, ButtonDef.RetryButton,
                ButtonDef.CloseButton, ButtonDef.CancelButton,
                ButtonDef.CancelButton, ButtonDef.NoButton,
                ButtonDef.YesButton, ButtonDef.NoToAllButton,
                ButtonDef.YesToAllButton
            );
            // The button list contains CancelButton three times.
            result.GroupButtons = true;
            return result;
        }

        /// <summary>
        /// Gets settings of a message box containing lots of text. If your project uses the translation framework,
        /// you may use delayed translations ('getters') in all of the places that may contain lots of text,
        /// since translating lots of text may impair start-up performance of your project or application.
        /// </summary>
        public static MessageBoxSettings GetLongMessage()
        {
            return new MessageBoxSettings(
                MessageBoxSettings.Information,
                "Lorem ipsum dolor sit amet, consectetur adipiscing elit. Maecenas massa magna, porta eu vulputate eu, suscipit non mi. Nunc mauris purus, vestibulum vel consectetur at, laoreet auctor turpis. Etiam pharetra pretium accumsan. Vivamus varius sagittis dictum. Maecenas vel luctus quam. Nulla euismod ante vel lorem feugiat rutrum. Maecenas pulvinar mauris ut tortor pharetra egestas.",
                ButtonDef.CloseButton
            );
        }

        /// <summary>
        /// Gets settings of a message box with a Yes/No-question and buttons on the right side.
        /// </summary>
        public static MessageBoxSettings GetConfirmationMessageWithButtonsOnSide()
        {
            var result = new MessageBoxSettings(
                MessageBoxSettings.Confirmation,
                "Do you really want to answer this question?",
                ButtonDef.YesButton, ButtonDef.NoButton);
            result.ControlButtonLayout = ControlButtonLayout.RightSide;
            result.CanRememberChoice = true;
            return result;
        }

        #endregion

        #region Input Boxes

        /// <summary>
        /// Gets an input box with 'Hello World'.
        /// </summary>
        public static InputBoxSettings GetHelloWorldInput()
        {
            InputBoxSettings result = new InputBoxSettings();
            result.Title = "Test";
            result.Values.Add(new StringValue(
                new AccessString("Example:")
            ));
            return result;
        }

        /// <summary>
        /// Gets an input box with an input area and a description.
        /// </summary>
        public static InputBoxSettings GetNameInput()
        {
            InputBoxSettings result = new InputBoxSettings();
            result.Title = "Name";
            result.Headline = "A name can be entered here.";
            result.Values.AddRange(
                new StringValue(new AccessString("First name:")),
                new StringValue(new AccessString("Middle name(s):"))
                {
                    Enabled = false
                },
                new StringValue(new AccessString("Last name:"))
            );
            result.ControlButtonLayout = ControlButtonLayout.RightSide;
            return result;
        }

        /// <summary>
        /// Gets an input box with a list of multiple types, among them Int32, String, Boolean, Char, and Enumeration.
        /// </summary>
        public static InputBoxSettings GetMultiTypeInput()
        {
            EnumValue<char> enumerationValue = new EnumValue<char>(
                new AccessString("Selection:", 'e'),
                new[] { 'A', 'B', 'C', 'D' }
            );
            // This changes only how the characters are displayed; the value itself stays the char.
            enumerationValue.RetrieveDisplayNameFunc += c => "Character '" + c + "'";

            InputBoxSettings result = new InputBoxSettings();
            result.Title = "Types";
            result.Values.AddRange(
                new StringValue(new AccessString("String:", 's')),
                new Int32Value(new AccessString("Int32:", 'i')),
                new BooleanValue(new AccessString("Bool", 'b')),
                new SingleValue(new AccessString("Single:", 'n')),
                enumerationValue
            );
            result.ControlButtonLayout = ControlButtonLayout.BottomCenter;
            return result;
        }

        /// <summary>
        /// Gets an input box with validation filters on some of the elements.
        /// </summary>
        public static InputBoxSettings GetValidatedInput()
        {
            InputBoxSettings result = new InputBoxSettings();
            result.Title = "Validator Example";
            result.TopDesc = "The settings in this dialog box are automatically validated and will only be accepted if they pass that validation.";
            result.Values.Add(new StringValue(
                new AccessString("Example:"),
                new RegexStringValidator("^F"),
                new StringLengthValidator(10)
            ));
            result.Values.Add(new Int32Value(
                new AccessString("Even number:"),
                new EvenNumberValidator())
            {
                MinValue = -500,
                MaxValue = 1500
            });
            return result;
        }

        /// <summary>
        /// Gets an input box with values set to different fonts.
        /// </summary>
        public static InputBoxSettings GetMultiFontInput()
        {
            InputBoxSettings result = new InputBoxSettings();
            result.Title = "Fonts Example";
            result.Values.Add(new StringValue(new AccessString("Normal:")));
            result.Values.Add(new StringValue(new AccessString("Serif:"))
            {
                ValueFont = new Font(GenericFont.Serif)
            });
            result.Values.Add(new StringValue(new AccessString("Big monospace:"))
            {
                ValueFont = new Font(GenericFont.Monospace, 36.0F)
            });
            result.Values.Add(new StringValue(new AccessString("With serif caption:"))
            {
                TextFont = new Font(GenericFont.Serif)
            });
            return result;
        }

        /// <summary>
        /// Gets an input box with values that have to be unique.
        /// </summary>
        public static InputBoxSettings GetUniqueValuesInput()
        {
            InputBoxSettings result = new InputBoxSettings();
            result.Title = "Unique Values";
            result.TopDesc = "None of the values in this dialog box will be accepted more than once.";
            // The same validator instance is shared by all five values, so uniqueness is checked
            // across them; separate instances would not compare the fields with each other.
            UniqueValueValidator<string> uniqueValidator = new UniqueValueValidator<string>();
            for(int i = 0; i < 5; i++)
            {
                result.Values.Add(new StringValue(new AccessString("String " + (i + 1) + ":"), uniqueValidator));
            }
            return result;
        }

        /// <summary>
        /// Gets an input box with commands for the string values.
        /// </summary>
        /// <param name="guiProvider">The <see cref="IGUIProvider"/> whose standard file and directory dialog boxes should be used.</param>
        public static InputBoxSettings GetEditCommandsInput(IGUIProvider guiProvider)
        {
            // The guard fails early, before the provider's dialogs are taken for the edit
            // commands.
            if(guiProvider == null)
            {
                throw new ArgumentNullException("guiProvider");
            }
            InputBoxSettings result = new InputBoxSettings();
            result.Title = "Edit Commands";
            result.TopDesc = "Additional editor windows are provided along with these input elements for each value.";

            StringValue fileNameValue = new StringValue(new AccessString("File name:"));
            fileNameValue.EditCommands.Add(new EditFileNameCommand(guiProvider.FileDialog));
            result.Values.Add(fileNameValue);

            StringValue classNameValue = new StringValue(
                new AccessString("Class name:"),
                new RegexStringValidator("^[_a-zA-Z][_a-zA-Z0-9]*$")
            );
            classNameValue.EditCommands.Add(
                new DelegateEditValueCommand<string>(
                    delegate(ref string value)
                    {
                        // Returning true presumably accepts the replaced value; the previous value
                        // is ignored.
                        value = "DefaultClass";
                        return true;
                    },
                    new AccessString("Insert DefaultClass")
                )
            );
            result.Values.Add(classNameValue);

            StringValue dirNameValue = new StringValue(new AccessString("Directory:"));
            dirNameValue.EditCommands.Add(
                new DelegateEditValueCommand<string>(
                    delegate(ref string value)
                    {
                        value = @"C:\Windows";
                        return true;
                    },
                    new AccessString("Windows Path (Win)")
                )
            );
            dirNameValue.EditCommands.Add(
                new DelegateEditValueCommand<string>(
                    delegate(ref string value)
                    {
                        value = @"~";
                        return true;
                    },
                    new AccessString("Home Path (Lin)")
                )
            );
            dirNameValue.EditCommands.Add(new EditDirectoryNameCommand(guiProvider.DirectoryDialog, new AccessString("Select Folder...")));
            result.Values.Add(dirNameValue);
            
            return result;
        }

        #endregion

        #region Progress Indicator

        /// <summary>
        /// How to work with a progress dialog. Please note that the actual work should be done by the background thread,
        /// the dialog box's GUI thread won't wait for the work to finish before displaying the dialog's controls.
        /// </summary>
        public static void WorkWithProgress(IProgressDialogController controller, object info)
        {
            // This example code loops until the work is done or the user chooses to cancel this dialog; adds details, updates the progress,
            // and changes the status message:
            for (int i = 0; i <= 100; i++)
            {
                Thread.Sleep(100); // simulate a long operation
                controller.AddDetail(i.ToString());
                controller.Progress = i;
                // The status message changes only at 0, 20, 40, 60, 80 and 100.
                if (i % 20 == 0)
                {
                    controller.StatusMessage = ">= " + i + " :-)";
                }
                // The cancel flag is checked after each step, so cancelling takes effect within
                // about one 100 ms iteration. When cancelled, this returns without calling Close.
                if(controller.IsCanceled)
                {
                    return;
                }
            }

            // Closing the dialog box after finishing the work:
            Thread.Sleep(100); // force minimum visibility time
            controller.Close();
        }

        /// <summary>
        /// Gets settings for a progress dialog box that does not allow to show outputs in details.
        /// </summary>
        public static ProgressDialogSettings GetProgressWithoutDetails()
        {
            return new ProgressDialogSettings("Progress", false);
        }

        /// <summary>
        /// Gets settings for a progress dialog box that allows showing outputs in details.
        /// </summary>
        public static ProgressDialogSettings GetProgressWithDetails()
        {
            return new ProgressDialogSettings("Progress With Details", true);
        }

        /// <summary>
        /// Gets settings for a progress dialog box with a cancel button.
        /// </summary>
        public static ProgressDialogSettings GetProgressWithButton()
        {
            return new ProgressDialogSettings("Progress With a Button", ButtonDef.CancelButton);
        }

        #endregion

        #region File and Directory Dialogs

        private static IEnumerable<FileFilter> GetExampleFileFilters()
        {
            yield return new FileFilter(
                "Text files",
                new FileNamePattern("txt"),
                new FileNamePattern("log")
            );
            yield return new FileFilter(
                "Graphics files",
                new FileNamePattern("jpg"),
                new FileNamePattern("jpeg"),
                new FileNamePattern("png")
            );
            yield return new FileFilter(
                "Files that start with p",
                new FileNamePattern(
                    new FileNamePatternLiteralPart("p"),
                    new FileNamePatternWildcardPart(true)
                )
            );
            // The all-files filter comes last, so the specific filters appear first in the list.
            yield return FileFilter.AllFilesFilter;
        }

        /// <summary>
        /// Gets settings for a file dialog box for opening files and allowing selection of existing files only.
        /// </summary>
        public static FileDialogSettings GetOpenFileDialog()
        {
            FileDialogSettings result = new FileDialogSettings();
            result.Mode = FileDialogMode.Open;
            result.Title = "Open File Example";
            result.Filters.AddRange(GetExampleFileFilters());
            return result;
        }

        /// <summary>
        /// Gets settings for a file dialog box for saving files.
        /// </summary>
        public static FileDialogSettings GetSaveFileDialog()
        {
            FileDialogSettings result = new FileDialogSettings();
            result.Mode = FileDialogMode.Save;
            result.Title = "Save File Example";
            result.Filters.AddRange(GetExampleFileFilters());
            return result;
        }

        /// <summary>
        /// Gets settings for a directory dialog box that allows creating new directories.
        /// </summary>
        public static DirectoryDialogSettings GetDirectoryDialog()
        {
            return new DirectoryDialogSettings()
            {
                IsDirectoryCreationAppropriate = true
            };
        }

        #endregion

        #region FlowView

        /// <summary>
        /// A part of a flow item, i.e. a specific width and height.
        /// </summary>
        public struct FlowItemPartSize
        {
            private readonly int width, height;

            /// <summary>
            /// Initializes a new instance of the <see cref="FlowItemPartSize"/> structure
            /// using a specific width and height.
            /// </summary>
            public FlowItemPartSize(int width, int height)
            {
                this.width = width;
                this.height = height;
            }

            /// <summary>
            /// Gets the width of the part.
            /// </summary>
            public int Width
            {
                get
                {
                    return width;
                }
            }

            /// <summary>
            /// Gets the height of the part.
            /// </summary>
            public int Height
            {
                get
                {
                    return height;
                }
            }
        }

        /// <summary>
        /// A simple item that will be presented in a flow view.
        /// </summary>
        public class FlowItem : IFlowItem
        {
            private readonly FlowItemPartSize[] partSizes;
            private readonly int index;
            private bool forceLineBreakBefore, forceLineBreakAfter;

            /// <summary>
            /// Initializes a new instance of the <see cref="FlowItem"/> class using
            /// part sizes and an index for distinction.
            /// </summary>
            public FlowItem(FlowItemPartSize[] partSizes, int index)
            {
                if(partSizes == null)
                {
                    throw new ArgumentNullException("partSizes");
                }
                // At least one part is required, so PartCount is always 1 or more.
                if(partSizes.Length <= 0)
                {
                    throw new ArgumentException("partSizes does not contain any elements.");
                }
                // The array is copied, so later changes to the caller's array do not affect this
                // item.
                this.partSizes = partSizes.CloneTyped();
                this.index = index;
            }

            /// <summary>
            /// Returns the index of this item.
            /// </summary>
            public int Index
            {
                get
                {
                    return index;
                }
            }

            /// <see cref="IFlowItem"/>
            public bool ForceLineBreakBefore
            {
                get
                {
                    return forceLineBreakBefore;
                }
                set
                {
                    forceLineBreakBefore = value;
                }
            }

            /// <see cref="IFlowItem"/>
            public bool ForceLineBreakAfter
            {
                get
                {
                    return forceLineBreakAfter;
                }
                set
                {
                    forceLineBreakAfter = value;
                }
            }

            /// <see cref="IFlowItem"/>
            public int PartCount
            {
                get
                {
                    return partSizes.Length;
                }
            }

            /// <see cref="IFlowItem"/>
            public FlowItemPartSize this[int index]
            {
                get
                {
                    return partSizes[index];
                }
            }
        }
        
        /// <summary>
        /// Creates sample flow items using dummy part sizes.
        /// </summary>
        public static FlowItem[] CreateRandomFlowItems()
        {
            Random random = new Random();

            // Random.Next upper bounds are exclusive, so this creates 20 to 99 items, each with 1
            // to 5 parts of width 5 to 50 and height 5 to 10.
            FlowItem[] items = new FlowItem[random.Next(20, 100)];
            for(int i = 0; i < items.Length; i++)
            {
                // randomly create part sizes:
                FlowItemPartSize[] partSizes = new FlowItemPartSize[random.Next(1, 6)];
                for(int j = 0; j < partSizes.Length; j++)
                {
                    partSizes[j] = new FlowItemPartSize(random.Next(5, 51), random.Next(5, 11));
                }
                // create item, but only sometimes set ForceLineBreakBefore and ForceLineBreakAfter to true:
                FlowItem item = new FlowItem(partSizes, i)
                {
                    ForceLineBreakBefore = random.Next(20) == 0,
                    ForceLineBreakAfter = random.Next(20) == 0
                };
                items[i] = item;
            }

            return items;
        }

        #endregion

        #region Simple Dialogs

        /// <summary>
        /// Shows a dialog box for showing different types of simple dialog elements.
        /// </summary>
        public static void ShowPersonDialog(IGUIProvider guiProvider)
        {
            FormContainerElement rootElement = new FormContainerElement();
            rootElement.ChildElements.Add(
                new TextInputElement()
                {
                    Label = "A string:"
                }
            );
            rootElement.ChildElements.Add(
                new TextInputElement()
                {
                    Label = new AccessString("A string with a mnemonic:", 'm')
                }
            );
            rootElement.ChildElements.Add(
                new ToggleElement()
                {
                    Label = "Toggle me!"
                }
            );
            ElementGroup elementGroup1 = new ElementGroup();
            rootElement.ChildElements.Add(
                new GroupedToggleElement()
                {
                    Label = "Option 1",
                    Group = elementGroup1
                }
            );
            rootElement.ChildElements.Add(
                new GroupedToggleElement()
                {
                    Label = "Option 2",
                    Group = elementGroup1
                }
            );
            rootElement.ChildElements.Add(
                new GroupedToggleElement()
                {
                    Label = "Option 3",
                    Group = elementGroup1
                }
            );
            ToggleElement displayNestedElements = new ToggleElement()
            {
                Label = "Enable grouped elements"
            };
            FormContainerElement nestedElements = new FormContainerElement();
            nestedElements.ChildElements.Add(
                new ToggleElement()
                {
                    Label = "Nested toggle element"
                }
            );
            nestedElements.ChildElements.Add(
                new TextInputElement()
                {
                    Label = "Nested text input element:"
                }
            );
            // The nested container is the toggle's child.
            displayNestedElements.Child = nestedElements;
            rootElement.ChildElements.Add(displayNestedElements);
            rootElement.ChildElements.Add(
                new Int32InputElement()
                {
                    Label = "Integer (1..200):",
                    Minimum = 1,
                    Maximum = 200
                }
            );
            TypedSelectorElement<int> sel1 = new TypedSelectorElement<int>(
                new NamedObject<int>(1, "one"),
                new NamedObject<int>(2, "two"),
                new NamedObject<int>(3, "three"),
                new NamedObject<int>(4, "four"),
                new NamedObject<int>(5, "five")
            )
            {
                Label = "Number:"
            };
            rootElement.ChildElements.Add(sel1);
            SelectorElement sel2 = new SelectorElement(
                1, 2, 3, 4, 5
            )
            {
                Label = "Also a number:"
            };
            rootElement.ChildElements.Add(sel2);
            TextElement selText = new TextElement()
            {
                Label = "Selected indices:"
            };
            rootElement.ChildElements.Add(selText);
            PropertyChangedEventHandler updateSelText = delegate(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if(e.PropertyName == "SelectedIndex")
                {
                    // Both selectors share this handler, so either change refreshes the text with
                    // both current indices.
                    selText.Text = String.Format(CultureInfo.InvariantCulture, "{0} / {1}", sel1.SelectedIndex, sel2.SelectedIndex);
                }
            };
            sel1.PropertyChanged += updateSelText;
            sel2.PropertyChanged += updateSelText;
            ActionElement addToSel = new ActionElement()
            {
                Label = "Add time to selectors"
            };
            addToSel.ActionInvoked += delegate
            {
                DateTime now = DateTime.Now;
                // Packs the time of day into one int: for 13:45:30.250 the value is 130000000 +
                // 4500000 + 30000 + 250 = 134530250. The largest value, for 23:59:59.999, is
                // 235959999, which fits in Int32.
                int number = now.Hour * 10000000 + now.Minute * 100000 + now.Second * 1000 + now.Millisecond;
                sel1.Items.Add(new NamedObject<int>(number, now.ToShortTimeString()));
                sel2.Items.Add(number);
                guiProvider.MessageBox.ShowInformation("An item has been added to each of the selector elements.");
            };
            rootElement.ChildElements.Add(addToSel);
            guiProvider.DialogBox.Show(
                "Simple Dialogs Example",
                rootElement,
                ButtonDef.CloseButton
            );
        }

        /// <summary>
        /// Shows a dialog box for changing a picture sample.
        /// </summary>
        public static void ShowImagesDialog(IGUIProvider guiProvider)
        {
            GroupContainerElement rootElement = new GroupContainerElement();
            PictureElement picEl = new PictureElement()
            {
                Label = "Image"
            };
            rootElement.ChildElements.Add(picEl);
            FormContainerElement storageElement = new FormContainerElement()
            {
                Label = "Storage Media"
            };
            ElementGroup storageElemGroup = new ElementGroup();
            GroupedToggleElement hddToggle = new GroupedToggleElement()
            {
                Label = "Hard disk",
                Group = storageElemGroup
            };
            hddToggle.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e)
            {
                // Each toggle swaps the picture whenever IsActivated changes, including when it is
                // switched off; the toggle being turned on sets the bitmap in the same group
                // change.
                if (e.IncludesProperty("IsActivated"))
                {
                    picEl.Bitmap = new ManifestResourceBitmapProvider(Assembly.GetExecutingAssembly(), "hddIcon");
                }
            };
            GroupedToggleElement floppyToggle = new GroupedToggleElement()
            {
                Label = "Floppy disk",
                Group = storageElemGroup
            };
            floppyToggle.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e)
            {
                if (e.IncludesProperty("IsActivated"))
                {
                    picEl.Bitmap = new ManifestResourceBitmapProvider(Assembly.GetExecutingAssembly(), "floppyIcon");
                }
            };
            GroupedToggleElement cdToggle = new GroupedToggleElement()
            {
                Label = "CD-ROM",
                Group = storageElemGroup
            };
            cdToggle.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e)
            {
                if (e.IncludesProperty("IsActivated"))
                {
                    picEl.Bitmap = new ManifestResourceBitmapProvider(Assembly.GetExecutingAssembly(), "cdIcon");
                }
            };
            storageElement.ChildElements.AddRange(hddToggle, floppyToggle, cdToggle);
            rootElement.ChildElements.Add(storageElement);
            FormContainerElement attributesElement = new FormContainerElement()
            {
                Label = "Size & Coordinates"
            };
            Int32InputElement sizeElement = new Int32InputElement()
            {
                Minimum = 32,
                Maximum = 128,
                Number = 32,
                Label = "Size:"
            };
            sizeElement.PropertyChanged += delegate(object sender, PropertyChangedEventArgs e)
            {
                if (e.IncludesProperty("Number"))
                {
                    // The picture height follows the size input, which is limited to 32 to 128.
                    picEl.PixelHeight = sizeElement.Number;
                }
            };
            attributesElement.ChildElements.Add(sizeElement);
            TextElement coordinatesDisplay = new TextElement()
            {
                Label = "Hovered coordinates:"
            };
            attributesElement.ChildElements.Add(coordinatesDisplay);
            rootElement.ChildElements.Add(attributesElement);
            picEl.PointingDeviceMoved += delegate(object sender, PointingDeviceEventArgs e)
            {
                coordinatesDisplay.Text = String.Format(CultureInfo.InvariantCulture, "{0}; {1}", e.X, e.Y);
            };

            // Show the dialog box:
            guiProvider.DialogBox.Show(
                "Images Example",
                rootElement,
                ButtonDef.CloseButton
            );
        }

        #endregion

        #region Wizard

        /// <summary>
        /// Gets a wizard that just says 'Hello World!'
        /// </summary>
        public static Wizard<string> GetHelloWorldWizard()
        {
            Wizard<string> wizard = new Wizard<string>();
            wizard.Pages.AddTextPage("Hello World!",
                "Welcome to the wizard framework of the Two-Layered GUI Toolkit! " +
                "This example wizard demonstrates what a simple wizard with a few pages can look like.\n\n" +
                "Check out the other sample wizards and the source code, too, to get an idea of what this wizard framework can do."
            );
            wizard.Pages.AddTextPage("Now let us go on.",
                "This is the second page of this wonderfully small example wizard.",
                true
            );
            return wizard;
        }

        /// <summary>
        /// A person associated with attributes such as name and e-mail address of the person.
        /// </summary>
        public class Person
        {
            private string givenName, surname;
            private int age;
            private string eMail;

            /// <summary>
            /// Gets or sets the person's given name.
            /// </summary>
            public string GivenName
            {
                get
                {
                    return givenName;
                }
                set
                {
                    givenName = value;
                }
            }

            /// <summary>
            /// Gets or sets the person's surname.
            /// </summary>
            public string Surname
            {
                get
                {
                    return surname;
                }
                set
                {
                    surname = value;
                }
            }

            /// <summary>
            /// Gets or sets the person's age.
            /// </summary>
            public int Age
            {
                get
                {
                    return age;
                }
                set
                {
                    age = value;
                }
            }

            /// <summary>
            /// Gets or sets the e-mail address of the person.
            /// </summary>
            public string EMail
            {
                get
                {
                    return eMail;
                }
                set
                {
                    eMail = value;
                }
            }

            /// <summary>
            /// Returns a description of the person.
            /// </summary>
            public override string ToString()
            {
                // A missing e-mail is shown as "?". The format uses the current culture because no
                // provider is passed.
                return String.Format("{0} {1} ({2}): {3}", givenName, surname, age,
                    String.IsNullOrEmpty(eMail) ? "?" : eMail
                );
            }
        }

        /// <summary>
        /// Gets a wizard that lets you input attributes of a person.
        /// </summary>
        public static Wizard<Person> GetPersonWizard()
        {
            return GetPersonWizard(true);
        }

        /// <summary>
        /// Gets a wizard that lets you input attributes of a person.
        /// </summary>
        private static Wizard<Person> GetPersonWizard(bool standalone)
        {
            Wizard<Person> wizard = new Wizard<Person>();
            // When embedded in the list wizard, the intro and closing text pages are left out so
            // that only the input pages are chained.
            if(standalone)
            {
                wizard.Pages.AddTextPage("Describe a Person",
                    "In this wizard, you can input the attributes of a person record. Click Next to continue."
                );
            }
            ValueInputPage<Person> basicDataPage = new ValueInputPage<Person>("Basic Data",
                "Input some basic information about the person to describe, please.",
                // function that transfers data from the person record to value objects:
                delegate(IWizardController<Person> ctl, IArray<object> vals)
                {
                    vals[0] = ctl.Settings.GivenName;
                    vals[1] = ctl.Settings.Surname;
                    vals[2] = ctl.Settings.Age;
                },
                // function that transfers data from values to the person record:
                delegate(IWizardController<Person> ctl, IImmutableArray<object> vals)
                {
                    ctl.Settings.GivenName = vals[0] as string ?? "";
                    ctl.Settings.Surname = vals[1] as string ?? "";
                    // The cast assumes the Int32Value always holds a boxed int; a null value here
                    // would throw.
                    ctl.Settings.Age = (int)vals[2];
                },
                // input value definitions follow:
                new StringValue(
                    new AccessString("First name:")
                ),
                new StringValue(
                    new AccessString("Last name:")
                ),
                new Int32Value(
                    new AccessString("Age:")
                )
                {
                    MinValue = 0,
                    MaxValue = 200
                }
            );
            // Next stays disabled until the ValueChanged handler sees a non-blank first or last
            // name. An age alone does not enable Next.
            basicDataPage.AllowNext = false;
            basicDataPage.ValueChanged += delegate(object sender, WizardInputValueChangedEventArgs<Person> e)
            {
                string first = e.Values[0] as string ?? "";
                string last = e.Values[1] as string ?? "";
                // Only one of the two names needs to be non-whitespace; for example, a first name
                // of "  " with last name "Doe" allows Next.
                e.Controller.AllowNext = !String.IsNullOrWhiteSpace(first) || !String.IsNullOrWhiteSpace(last);
            };
            wizard.Pages.Add(basicDataPage);
            wizard.Pages.Add(new ValueInputPage<Person>("E-Mail",
                "Please enter the e-mail address of the person. Note that not all e-mail addresses are accepted.",
                // function that transfers data from the person record to value objects:
                delegate(IWizardController<Person> ctl, IArray<object> vals)
                {
                    vals[0] = ctl.Settings.EMail;
                },
                // function that transfers data from values to the person record:
                delegate(IWizardController<Person> ctl, IImmutableArray<object> vals)
                {
                    ctl.Settings.EMail = vals[0] as string ?? "";
                },
                // input value definitions follow:
                new StringValue(
                    new AccessString("E-Mail:"),
                    new RegexStringValidator(@"^[a-z]+(\.[a-z]+)?\@[a-z]+\.[a-z]+$")
                )
            )
            {
                TopDesc = "Note that you have to enter a valid e-mail addres in order to proceed.",
                BottomDesc = "Once you have input an e-mail address, click the \"Next\" button."
            });
            // last page that tells about completion of the wizard:
            if(standalone)
            {
                wizard.Pages.AddTextPage("Done",
                    "Thank you. You have just described a person.",
                    true
                );
            }
            return wizard;
        }

        /// <summary>
        /// Each instance handles one list index. A further instance for Index + 1 is chained from
        /// the choice page on demand.
        /// </summary>
        private static Wizard<IndexedSettings<int, IList<Person>>> GetPersonInListWizard()
        {
            // this is created lazily in order to prevent infinite recursion:
            Wizard<IndexedSettings<int, IList<Person>>> wizard = new Wizard<IndexedSettings<int, IList<Person>>>();
            wizard.NextWizards.Add(
                person => person.Settings[person.Index],
                GetPersonWizard(false)
            );
            ChoicePage<IndexedSettings<int, IList<Person>>> choicePage =
                new ChoicePage<IndexedSettings<int, IList<Person>>>(
                    "Add Another Contact",
                    "Select whether you would like to add another contact to the list.",
                    // function for default selection:
                    controller => controller.Settings.Index + 1 < controller.Settings.Settings.Count ? 0 : 1,
                    // function for setting the number of persons in settings from the page's current choice:
                    delegate(IWizardController<IndexedSettings<int, IList<Person>>> controller, int choice)
                    {
                        IndexedSettings<int, IList<Person>> settings = controller.Settings;
                        if(choice == 0) // enlarge
                        {
                            // Grows the list until an entry exists after the current index, so the
                            // next chained wizard, which uses Index + 1, has a Person to edit. For
                            // example, with Index 0 and Count 1, one Person is added and Count
                            // becomes 2.
                            while(settings.Index + 1 >= settings.Settings.Count)
                            {
                                settings.Settings.Add(new Person());
                            }
                        }
                        else // shrink
                        {
                            // Removes entries from the end until the current index is the last
                            // one, which drops any persons entered beyond it in an earlier pass.
                            // For example, with Index 1 and Count 4, two items are removed and
                            // Count becomes 2.
                            while(settings.Index + 1 < settings.Settings.Count)
                            {
                                settings.Settings.RemoveAt(settings.Settings.Count - 1);
                            }
                        }
                    },
                    new BooleanValue(new AccessString("Yes")),
                    // further options:
                    new BooleanValue(new AccessString("No"))
                );
            choicePage.ChoiceChanged += delegate(object sender, WizardChoiceEventArgs<IndexedSettings<int, IList<Person>>> e)
            {
                ChoicePage<IndexedSettings<int, IList<Person>>> page =
                    e.Controller.Page as ChoicePage<IndexedSettings<int, IList<Person>>>;
                if(page != null)
                {
                    IndexedSettings<int, IList<Person>> settings = e.Controller.Settings;
                    if(e.Choice == 0)
                    {
                        // A follow-up wizard is added only once. Without this check, every change
                        // back to "Yes" would chain another copy.
                        if(e.Controller.Wizard.NextWizards.Count <= 0)
                        {
                            // inside this if-statement, wizard is actually this wizard: (here, the assumtion is met that the event is only fired when the page is show)
                            e.Controller.Wizard.NextWizards.Add(
                                item => new IndexedSettings<int, IList<Person>>(item.Index + 1, item.Settings),
                                GetPersonInListWizard()
                            );
                        }
                    }
                    else
                    {
                        // Choosing "No" removes the chained follow-up wizard, so the wizard ends
                        // after this person.
                        e.Controller.Wizard.NextWizards.Clear();
                    }
                    // Button states depend on whether a next wizard exists, so they are refreshed
                    // after NextWizards changes.
                    e.Controller.UpdateButtonStates();
                }
            }; // ChoiceChanged
            choicePage.TopDesc = "Would you like to add another person?";
            wizard.NextWizards.Add(
                choicePage
            );
            return wizard;
        }

        /// <summary>
        /// Gets a wizard that lets you input a list of persons.
        /// </summary>
        public static Wizard<IList<Person>> GetPersonListWizard()
        {
            Wizard<IList<Person>> wizard = new Wizard<IList<Person>>();
            wizard.Pages.AddTextPage("Person List",
                "This wizard allows you to assemble a list of persons."
            );
            wizard.NextWizards.Add(
                delegate(IList<Person> list)
                {
                    // The list-item wizard starts at index 0, so an empty list gets one Person
                    // first; otherwise Settings[0] would fail.
                    if(list.Count <= 0)
                    {
                        list.Add(new Person());
                    }
                    return new IndexedSettings<int, IList<Person>>(0, list);
                },
                GetPersonInListWizard()
            );
            wizard.NextWizards.Add(
                // summary page:
                new SummaryPage<IList<Person>>("List Entered",
                    "Please check whether the entered information is correct.",
                    // delegate returning the text to be displayed:
                    delegate(IWizardController<IList<Person>> ctl)
                    {
                        StringBuilder result = new StringBuilder();
                        foreach(Person person in ctl.Settings)
                        {
                            result.AppendLine(person.ToString());
                        }
                        result.AppendFormat("{0} person(s) described.", ctl.Settings.Count);
                        return result.ToString();
                    }
                ),
                // last page:
                new TextPage<IList<Person>>("Thank you!",
                    "You have just entered a list of persons."
                )
                {
                    AllowFinish = true
                }
            );
            return wizard;
        }

        private static void DoWizardWork(IProgressIndicatorController progressController, object settings)
        {
            for (int i = 0; i <= 100; i++)
            {
                Thread.Sleep(100); // simulate a long operation
                progressController.AddDetail(i.ToString());
                progressController.Progress = i;
                if (i % 20 == 0)
                {
                    progressController.StatusMessage = ">= " + i + " :-)";
                    // The cancel flag is only read every 20th step, so a cancel can take up to
                    // about two seconds to be noticed.
                    if(progressController.IsCanceled)
                    {
                        return;
                    }
                }
            }
            Thread.Sleep(100); // force minimum visibility time
        }

        /// <summary>
        /// Gets a wizard with a page that can run a progress indicator.
        /// </summary>
        public static Wizard<object> GetWorkingWizard()
        {
            Wizard<object> wizard = new Wizard<object>();
            wizard.Pages.AddTextPage("Working Wizard",
                "This wizard demonstrates how to display the progress of a longer operation."
            );
            wizard.Pages.Add(
                new ProgressPage<object>("Work in Progress",
                    "Please wait until the work has been completed. This may take a few moments.",
                    DoWizardWork
                )
                {
                    ShowDetails = true
                }
            );
            wizard.Pages.AddTextPage("The End",
                "This is the end of the wizard.",
                true
            );
            return wizard;
        }

        #endregion

        #region Frequently Used Types and Methods

        private class EvenNumberValidator : ValueValidator<int>
        {
            protected override void DoValidate(ValidationInfo<int> info)
            {
                if (info.Value % 2 != 0)
                {
                    // Odd negative values give a remainder of -1, which is also non-zero, so they
                    // are rejected as well.
                    AddError("The value {0} is not an even number.", info.Value);
                }
            }
        }

        #endregion
    }
}
