/*
 * Shows message boxes through an IMessageBoxProvider and remembers answers under a caller-chosen
 * id, so a remembered answer is returned without showing the box again. An answer is stored
 * permanently when the provider sets its out flag, and permanent answers can also be read, set or
 * removed through the indexer. Between StartOperation and FinishOperation, a YesToAll or NoToAll
 * answer is also kept as a temporary Yes or No for that id. That temporary answer takes precedence
 * over permanent ones until the operation ends or StoreTemporaryResults is turned off. Permanent
 * answers are cloned both when stored and when returned.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace TwoLayeredGUI
{
    public sealed class MessageResultMemory : MarshalByRefObject
    {
        private IMessageBoxProvider messageBoxProvider;
        private readonly Dictionary<string, ButtonDef> storedResults = new Dictionary<string, ButtonDef>();
        private readonly Dictionary<string, DefaultButtonKind> temporaryResults = new Dictionary<string, DefaultButtonKind>();
        private bool storeTemporaryResults = true;
        private bool isInOperation;

        public MessageResultMemory() { }
        
        public MessageResultMemory(IMessageBoxProvider messageBoxProvider)
        {
            this.messageBoxProvider = messageBoxProvider;
        }
        
        public ButtonDef ShowMessageBox(string id, MessageBoxSettings settings)
        {
            if(id == null) { throw new ArgumentNullException("id"); }
            if (settings == null) { throw new ArgumentNullException("settings"); }

            DefaultButtonKind tempResult;
            if(this.temporaryResults.TryGetValue(id, out tempResult))
            {
                // The temporary kind is looked up among this box's own buttons, so the caller's
                // own Yes or No button is returned, uncloned. If the box has no button of that
                // kind, the index is -1 and the lookup falls through to the permanent answers.
                int index = settings.ControlButtons.ButtonKindList.IndexOf(tempResult);
                if (index >= 0)
                {
                    return settings.ControlButtons[index];
                }
            }
            
            ButtonDef result;
            if (this.storedResults.TryGetValue(id, out result))
            {
                // A clone is returned, so the caller cannot change the stored answer.
                return result.CloneTyped();
            }

            if (this.messageBoxProvider != null)
            {
                bool newResult;
                // The provider sets newResult; when it is true, the answer is kept for later calls
                // with this id.
                result = this.messageBoxProvider.Show(settings, out newResult);
                if (newResult)
                {
                    this.storedResults[id] = result.CloneTyped();
                }
                // Only YesToAll and NoToAll are recorded, as Yes and No; any other answer leaves
                // the temporary results unchanged.
                if(this.isInOperation && this.storeTemporaryResults)
                {
                    switch (result.Kind)
                    {
                        case DefaultButtonKind.YesToAll:
                            this.temporaryResults[id] = DefaultButtonKind.Yes;
                            break;
                        case DefaultButtonKind.NoToAll:
                            this.temporaryResults[id] = DefaultButtonKind.No;
                            break;
                    }
                }
                return result;
            }
            // Reached only when nothing was remembered for this id and no provider is set.
            throw new InvalidOperationException("There is no message box provider set.");
        }

        public IMessageBoxProvider MessageBoxProvider
        {
            get { return this.messageBoxProvider; }
            set { this.messageBoxProvider = value; }
        }

        public ButtonDef this[string id]
        {
            get
            {
                ButtonDef result;
                if (this.storedResults.TryGetValue(id, out result))
                {
                    return result.CloneTyped();
                }
                return null;
            }
            set
            {
                // Assigning null removes the stored answer, and any other value is stored as a
                // clone; a null id makes the dictionary throw ArgumentNullException.
                if (value == null)
                {
                    this.storedResults.Remove(id);
                    return;
                }
                this.storedResults[id] = value.CloneTyped();
            }
        }

        public bool Contains(string id)
        {
            return this.storedResults.ContainsKey(id);
        }

        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly",
            Justification = "ID is customarily written ID.")]
        public IEnumerable<string> AllIDs
        {
            // Returns the dictionary's live key collection, which reflects later additions and
            // removals and lists permanent answers only.
            get { return this.storedResults.Keys; }
        }

        public bool StoreTemporaryResults
        {
            get { return this.storeTemporaryResults; }
            set
            {
                if(this.storeTemporaryResults != value)
                {
                    this.storeTemporaryResults = value;
                    // Turning storage off drops the temporary answers at once.
                    if(!this.storeTemporaryResults)
                    {
                        this.temporaryResults.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Both StartOperation and FinishOperation clear the temporary answers, so a YesToAll from
        /// one operation never carries into the next.
        /// </summary>
        public void StartOperation()
        {
            this.isInOperation = true;
            this.temporaryResults.Clear();
        }

        public void FinishOperation()
        {
            this.isInOperation = false;
            this.temporaryResults.Clear();
        }
    }
}
