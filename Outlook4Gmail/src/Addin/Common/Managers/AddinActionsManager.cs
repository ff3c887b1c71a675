/*
 * Connects ribbon and Windows Forms controls to the shared Settings.Instance object and to sync,
 * backup, help and dialog actions. Each public Setup method builds a handler that copies the
 * control's state back into one Settings property. It then passes that handler and the current
 * setting value to SetupCheckBox, SetupComboBox or SetupButton. These helpers test the control's
 * runtime type and leave any other type untouched. Update methods call the same helpers with
 * isUpdate true, so only the shown value is refreshed and no second handler is added. The source
 * combo handler also drives the conflicts combo and the real-time check box, forcing linked
 * settings to match the chosen source.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Addin.Common.Core;
using Shared.Constants;
using Addin.Common.Configuration;
using Addin.Common.Dialogs;
using Microsoft.Office.Tools.Ribbon;
using Outlook4Gmail.Communication;
using System.Collections.Generic;
using Outlook4Gmail.Factories.DialogsAndControls;
using Shared.Core;

namespace Addin.Common.Managers
{
    public class AddinActionsManager
    {
        /// <summary>
        /// Created on the first read and then reused, so every caller shares one manager.
        /// </summary>
        public static AddinActionsManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AddinActionsManager();
                }
                return instance;
            }
        }

        private static AddinActionsManager instance;

        /// <summary>
        /// Starts the URL through the default shell handler. If that throws anything other than a
        /// Win32Exception, a second attempt passes the URL as an argument to IExplore.exe. Failures
        /// in that attempt, and a Win32Exception from the first one, are swallowed, so callers
        /// never see an error.
        /// </summary>
        private void OpenLink(string sUrl)
        {
            try
            {
                System.Diagnostics.Process.Start(sUrl);
            }
            catch (System.Exception ex)
            {
                // The exception is told apart by its full type name, so only that exact type skips
                // the fallback, not subclasses of it.
                if (ex.GetType().ToString() != "System.ComponentModel.Win32Exception")
                {
                    try
                    {
                        System.Diagnostics.ProcessStartInfo sInfo = new System.Diagnostics.ProcessStartInfo("IExplore.exe", sUrl);
                        System.Diagnostics.Process.Start(sInfo);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Fills a RibbonDropDown or Windows Forms ComboBox with the display texts of enumType and
        /// selects defaultValue. The selection is done by item index, so an enum value only maps to
        /// the right item when it equals its position in the EnumUtility.GetAllTexts order; for
        /// example, value 2 selects the third text. Controls of any other type are ignored.
        /// </summary>
        public void SetupComboBox<T>(T control, Action<object> selectionChangedAction, Type enumType, int defaultValue, Func<object> createComboItem, bool isUpdate = false)
        {
            if (control is RibbonDropDown)
            {
                RibbonDropDown comboBox = control as RibbonDropDown;
                // On an update, the items and the handler from the first call are kept and only
                // the selection is reset, so createComboItem may be null here.
                if (!isUpdate)
                {
                    // Existing ribbon items are cleared first, so a repeated non-update call
                    // rebuilds the list instead of appending to it.
                    comboBox.Items.Clear();
                    foreach (var item in EnumUtility.GetAllTexts(enumType))
                    {
                        // The factory must return a RibbonDropDownItem. A null result or any other
                        // type is skipped, which leaves fewer items than enum texts and shifts the
                        // index mapping.
                        var comboItem = createComboItem() as RibbonDropDownItem;
                        if (comboItem != null)
                        {
                            comboItem.Label = item.Value;
                            comboBox.Items.Add(comboItem);
                        }
                    }

                    if (selectionChangedAction != null)
                    {
                        // The handler receives the control itself as sender, which the setting
                        // handlers use to read the new index.
                        comboBox.SelectionChanged += (s, e) => { selectionChangedAction(s); };
                    }
                }
                comboBox.SelectedItemIndex = defaultValue;
            }
            else
            {
                if (control is System.Windows.Forms.ComboBox)
                {
                    System.Windows.Forms.ComboBox comboBox = control as System.Windows.Forms.ComboBox;
                    if (!isUpdate)
                    {
                        foreach (var item in EnumUtility.GetAllTexts(enumType))
                        {
                            comboBox.Items.Add(item.Value);
                        }

                        if (selectionChangedAction != null)
                        {
                            comboBox.SelectedIndexChanged += (s, e) => { selectionChangedAction(s); };
                        }
                    }
                    // The handler is already attached, so a change of SelectedIndex here raises
                    // SelectedIndexChanged and runs the handler with this value.
                    comboBox.SelectedIndex = defaultValue;
                }
            }
        }

        /// <summary>
        /// Attaches clickAction to Click once and shows defaultValue. Because handlers are on
        /// Click, not on a checked-changed event, setting Checked here does not run them.
        /// </summary>
        public void SetupCheckBox<T>(T control, Action<object> clickAction, bool defaultValue, bool isUpdate = false)
        {
            if (control is RibbonCheckBox)
            {
                if (!isUpdate)// keeps events if user changes culture settings
                {
                    if (clickAction != null)
                    {
                        (control as RibbonCheckBox).Click += (s, e) => { clickAction(s); };
                    }
                }
                (control as RibbonCheckBox).Checked = defaultValue;
            }
            else
            {
                if (control is System.Windows.Forms.CheckBox)
                {
                    if (!isUpdate) // keeps events if user changes culture settings
                    {
                        if (clickAction != null)
                        {
                            (control as System.Windows.Forms.CheckBox).Click += (s, e) => { clickAction(s); };
                        }
                    }
                    (control as System.Windows.Forms.CheckBox).Checked = defaultValue;
                }
            }
        }


        /// <summary>
        /// The action is added again on every call, so setting up the same button twice runs the
        /// action twice per click.
        /// </summary>
        private void SetupButton<T>(T control, Action clickAction)
        {
            if (control is RibbonButton)
            {
                (control as RibbonButton).Click += (s, e) => { clickAction(); };
            }
            else
            {
                if (control is System.Windows.Forms.Button)
                {
                    (control as System.Windows.Forms.Button).Click += (s, e) => { clickAction(); };
                }
            }
        }

        public void SetupSyncContactsButton<T>(T button)
        {
            SetupButton(button,
                        () =>
                        {
                            SyncManager.SyncContacts();
                        });
        }

        public void SetupBackupButton<T>(T button)
        {
            SetupButton(button,
                        () =>
                        {
                            // The backup is started with a null argument, unlike the sync and
                            // restore buttons, which pass none.
                            SyncManager.BackupContacts(null);
                        });
        }

        public void SetupRestoreButton<T>(T button)
        {
            SetupButton(button,
                        () =>
                        {
                            SyncManager.RestoreContacts();
                        });
        }

        /// <summary>
        /// Opens docs\Outlook4Gmail_Help.chm under the application folder with its default handler.
        /// If the file is missing, it shows an error that includes the full path it looked for. Any
        /// exception from either step is swallowed.
        /// </summary>
        public void SetupManualButton<T>(T button)
        {
            SetupButton(button,
                () =>
                {
                    try
                    {
                        var path = System.IO.Path.Combine(Settings.ApplicationFolderPath, @"docs\Outlook4Gmail_Help.chm");
                        if (System.IO.File.Exists(path))
                        {
                            System.Diagnostics.Process.Start(path);
                        }
                        else
                        { MessageBox.Show(string.Format("User manual file is not found.\n\"{0}\"", path), ProductInfo.GenerateDialogCaption("Error")); }
                    }
                    catch (Exception)
                    {
                    }
                });
        }

        public void SetupAboutButton<T>(T button)
        {
            SetupButton(button,
                        () =>
                        {
                            // The single About dialog is shown modeless; Activate brings it to the
                            // front when it was already open behind other windows.
                            AboutDialog.Instance.Show();
                            AboutDialog.Instance.Activate();
                        });
        }

        public void SetupEventsButton<T>(T button)
        {
            SetupButton(button,
                        () =>
                        {
                            // A new modal dialog is built on each click from the logger's current
                            // sessions, so it shows the log as it is at that moment.
                            var eventsDialog = new EventsDialog(EventsLogger.Instance.LogSessions);
                            eventsDialog.ShowDialog();
                        });
        }

        public void SetupAccountsButton<T>(T button)
        {
            SetupButton(button,
                        () =>
                        {
                            // A new accounts dialog is created each time and blocks until closed.
                            var accountsDialog = new GmailAccountsDialog();
                            accountsDialog.ShowDialog();
                        });
        }

        public void SetupOnlineButton<T>(T button)
        {
            SetupButton(button,
                        () =>
                        {
                            // Opens the product page through OpenLink, so a launch failure is
                            // silent.
                            OpenLink("http://vendor.example/products/outlook4gmail/index.html"); });
        }

        /// <summary>
        /// The handler writes the new Checked state of whichever check box type raised Click into
        /// ShowBackupDialogBeforeSync. The same pattern is used by each check box setup below.
        /// </summary>
        public void SetupBackupBeforeSyncCheckBox<T>(T control)
        {
            Action<object> clickAction = (sender) =>
            {
                if (sender is RibbonCheckBox)
                {
                    Settings.Instance.ShowBackupDialogBeforeSync = (sender as RibbonCheckBox).Checked;
                }
                else
                {
                    if (sender is System.Windows.Forms.CheckBox)
                    {
                        Settings.Instance.ShowBackupDialogBeforeSync = (sender as System.Windows.Forms.CheckBox).Checked;
                    }
                }
            };

            SetupCheckBox(control, clickAction, Settings.Instance.ShowBackupDialogBeforeSync);
        }

        /// <summary>
        /// The handler and SourceSelectionChangedHandler both write IsRealTimeUpdate; whichever
        /// runs last decides the stored value.
        /// </summary>
        public void SetupRealtimeCheckBox<T>(T control)
        {
            Action<object> clickAction = (sender) =>
            {
                if (sender is RibbonCheckBox)
                {
                    Settings.Instance.IsRealTimeUpdate = (sender as RibbonCheckBox).Checked;
                }
                else
                {
                    if (sender is System.Windows.Forms.CheckBox)
                    {
                        Settings.Instance.IsRealTimeUpdate = (sender as System.Windows.Forms.CheckBox).Checked;
                    }
                }
            };

            SetupCheckBox(control, clickAction, Settings.Instance.IsRealTimeUpdate);
        }

        public void SetupShowDeletePromptCheckBox<T>(T control)
        {
            Action<object> clickAction = (sender) =>
            {
                if (sender is RibbonCheckBox)
                {
                    Settings.Instance.ShowDeleteContacts = (sender as RibbonCheckBox).Checked;
                }
                else
                {
                    if (sender is System.Windows.Forms.CheckBox)
                    {
                        Settings.Instance.ShowDeleteContacts = (sender as System.Windows.Forms.CheckBox).Checked;
                    }
                }
            };

            SetupCheckBox(control, clickAction, Settings.Instance.ShowDeleteContacts);
        }

        /// <summary>
        /// Stores the Checked state in DeleteContactsResult each time the box is clicked.
        /// </summary>
        public void SetupDeleteContactsResultCheckBox<T>(T control)
        {
            Action<object> clickAction = (sender) =>
            {
                if (sender is RibbonCheckBox)
                {
                    Settings.Instance.DeleteContactsResult = (sender as RibbonCheckBox).Checked;
                }
                else
                {
                    if (sender is System.Windows.Forms.CheckBox)
                    {
                        Settings.Instance.DeleteContactsResult = (sender as System.Windows.Forms.CheckBox).Checked;
                    }
                }
            };

            SetupCheckBox(control, clickAction, Settings.Instance.DeleteContactsResult);
        }

        /// <summary>
        /// The selected index is cast straight to EnumConflictTypes, so index 1 stores the enum
        /// value 1; item order must follow the enum values.
        /// </summary>
        public void SetupConflictsCombo<T>(T control, Func<object> createComboItem)
        {
            Action<object> selectionChangedHandler = (sender) =>
            {
                if (sender is RibbonDropDown)
                {
                    Settings.Instance.ConflictType = ((EnumConflictTypes)(sender as RibbonDropDown).SelectedItemIndex);
                }
                else
                {
                    if (sender is System.Windows.Forms.ComboBox)
                    {
                        Settings.Instance.ConflictType = (EnumConflictTypes)((sender as System.Windows.Forms.ComboBox).SelectedIndex);
                    }
                }
            };

            SetupComboBox(control, selectionChangedHandler, typeof(EnumConflictTypes),
                          (int)Settings.Instance.ConflictType, createComboItem);
        }

        /// <summary>
        /// Reads the newly chosen source from sender, stores it, and then aligns the conflicts
        /// control, the real-time check box and their settings with it. conflictsControl is cast to
        /// the same control kind as sender. If sender is neither a RibbonDropDown nor a ComboBox,
        /// the conflict setters stay no-ops and the source stays at its stored value.
        /// </summary>
        private void SourceSelectionChangedHandler(object sender, object conflictsControl, object realtimeCheckBox)
        {
            // No-op defaults, so the switch below can call these setters even when the control
            // type is not recognised.
            Action<int> setConflictsValue = (idx) => { };
            Action<bool> setConflictsState = (state) => { };
            // Also writes IsRealTimeUpdate, so each branch that calls it leaves the setting equal
            // to the value it shows.
            Action<bool, bool> setRealtimeState = (enabled, isChecked) =>
            {
                if (realtimeCheckBox is RibbonCheckBox)
                {
                    (realtimeCheckBox as RibbonCheckBox).Enabled = enabled;
                    (realtimeCheckBox as RibbonCheckBox).Checked = isChecked;
                }
                else
                {
                    if (realtimeCheckBox is System.Windows.Forms.CheckBox)
                    {
                        (realtimeCheckBox as System.Windows.Forms.CheckBox).Enabled = enabled;
                        (realtimeCheckBox as System.Windows.Forms.CheckBox).Checked = isChecked;
                    }
                }

                // update setting value
                Settings.Instance.IsRealTimeUpdate = isChecked;
            };

            // Defaults to the stored source, so with an unrecognised sender isSourceChanged ends
            // up false.
            var selectedSourceType = Settings.Instance.SourceType;

            if (sender is RibbonDropDown)
            {
                setConflictsValue = (idx) => { (conflictsControl as RibbonDropDown).SelectedItemIndex = idx; };
                setConflictsState = (state) => { (conflictsControl as RibbonDropDown).Enabled = state; };
                selectedSourceType = ((EnumContactsSourceTypes)(sender as RibbonDropDown).SelectedItemIndex);
            }
            else
            {
                if (sender is System.Windows.Forms.ComboBox)
                {
                    setConflictsValue = (idx) => { (conflictsControl as System.Windows.Forms.ComboBox).SelectedIndex = idx; };
                    setConflictsState = (state) => { (conflictsControl as System.Windows.Forms.ComboBox).Enabled = state; };
                    selectedSourceType = (EnumContactsSourceTypes)((sender as System.Windows.Forms.ComboBox).SelectedIndex);

                }
            }


            // Must be computed before the next line overwrites SourceType, or it would always be
            // false.
            var isSourceChanged = (selectedSourceType
                                   != Settings.Instance.SourceType);

            Settings.Instance.SourceType = selectedSourceType;
            switch (Settings.Instance.SourceType)
            {
                // Gmail account only: real-time update is forced off and the conflict rule is
                // locked to ReplaceOutlook.
                case EnumContactsSourceTypes.GmailAccountOnly:
                    Settings.Instance.IsRealTimeUpdate = false;
                    Settings.Instance.ConflictType = EnumConflictTypes.ReplaceOutlook;
                    setConflictsValue((int)EnumConflictTypes.ReplaceOutlook);
                    setConflictsState(false);
                    setRealtimeState(false, false);
                    break;
                // Outlook only: the conflict rule is locked to LeaveOutlook, and real-time stays
                // available with its current value.
                case EnumContactsSourceTypes.OutlookOnly:
                    Settings.Instance.ConflictType = EnumConflictTypes.LeaveOutlook;
                    setConflictsValue((int)EnumConflictTypes.LeaveOutlook);
                    setConflictsState(false);
                    setRealtimeState(true, Settings.Instance.IsRealTimeUpdate);
                    break;
                // The conflict rule is reset to SaveUpdates only when the source really changed. A
                // refresh with the stored source, such as the startup call or UpdateSourceControl,
                // keeps the rule the user chose.
                case EnumContactsSourceTypes.BothGmailAndOutlook:
                    if (isSourceChanged)
                    {
                        Settings.Instance.ConflictType = EnumConflictTypes.SaveUpdates;
                        setConflictsValue((int)EnumConflictTypes.SaveUpdates);
                    }
                    setConflictsState(true);
                    setRealtimeState(true, Settings.Instance.IsRealTimeUpdate);
                    break;
                // Any other source re-enables both controls without changing the conflict rule or
                // the real-time value.
                default:
                    setRealtimeState(true, Settings.Instance.IsRealTimeUpdate);
                    setConflictsState(true);
                    break;

            }


        }

        /// <summary>
        /// After setup, the handler is run once directly so the linked controls reflect the stored
        /// source at startup. isSourceChanged is false in that call, so the stored conflict rule is
        /// kept.
        /// </summary>
        public void SetupSourceCombo<T>(T control, T conflictsControl, Func<object> createComboItem, object realtimeCheckBox)
        {
            Action<object> selectionChangedAction = (sender) =>
            {
                SourceSelectionChangedHandler(sender, conflictsControl, realtimeCheckBox);
            };
            SetupComboBox(control, selectionChangedAction, typeof(EnumContactsSourceTypes),
                          (int)Settings.Instance.SourceType, createComboItem);
            selectionChangedAction(control);
        }

        /// <summary>
        /// Adds accounts sorted by username, with decrypted passwords. The folder name falls back
        /// to "Contacts" when an account has no folder.
        /// </summary>
        private void FillGoogleAccounts(GoogleAccounts googleAccounts, Settings settings)
        {
            var list = settings.GmailCredentials.OrderBy(x => x.Username);
            foreach (var account in list)
            {
                googleAccounts.AccountsList.AddItem(account.Username, CryptographyManager.Decrypt(account.Password), account.IsEnabled, account.Folder == null ? "Contacts" : account.Folder.Name);
            }
        }

        /// <summary>
        /// Keeps settings.GmailCredentials in step with edits in the accounts list. Usernames are
        /// matched without regard to case.
        /// </summary>
        private void AddEventHandlers(GoogleAccounts googleAccounts, Settings settings)
        {
            // account changed
            googleAccounts.AccountsList.OnAccountChanged += (s, e) =>
             {
                 // look if account exists in settings
                 var foundAccount = settings.GmailCredentials.FirstOrDefault(x => x.Username.ToLower() == e.account.ToLower());
                 if (foundAccount == null)
                 {
                     // A name that is not yet known creates a new, disabled account, with its
                     // password encrypted and a null one stored as empty. Blank names are ignored.
                     if (!string.IsNullOrWhiteSpace(e.account))
                     {
                         settings.GmailCredentials.Add(new GmailAccount(e.account, CryptographyManager.Encrypt(e.newPassword) ?? string.Empty, false) { Folder = e.newFolder });
                     }
                 }
                 else // take found account and change the fields if necessary
                 {
                     if (e.deleted)
                     {
                         settings.GmailCredentials.Remove(foundAccount);
                         return;
                     }

                     // The account is taken out before its fields change and added back
                     // afterwards, so the collection only sees the edit through Remove and Add.
                     settings.GmailCredentials.Remove(foundAccount);

                     // Null fields mean unchanged. The password changes only when newPasswordSet
                     // is true, whatever newPassword holds.
                     if (e.newAccount != null) foundAccount.Username = e.newAccount;
                     if (e.newPasswordSet) foundAccount.Password = CryptographyManager.Encrypt(e.newPassword);
                     if (e.newFolder != null) foundAccount.Folder = e.newFolder;

                     settings.GmailCredentials.Add(foundAccount);
                 }
             };
            // checkbox changed
            googleAccounts.AccountsList.ItemChecked += (s, e) =>
            {
                // Only rows with more than two subitems are handled. The username is read from
                // SubItems[1], and the row's check state becomes IsEnabled.
                if (e.Item.SubItems.Count > 2)
                {
                    var account = settings.GmailCredentials.FirstOrDefault(x => x.Username.ToLower() == e.Item.SubItems[1].Text.ToLower());
                    if (account != null)
                    {
                        settings.GmailCredentials.Remove(account);
                        account.IsEnabled = e.Item.Checked;
                        settings.GmailCredentials.Add(account);
                    }
                }
            };
        }

        /// <summary>
        /// Handlers are attached after the list is filled, so items added by the fill never reach
        /// them.
        /// </summary>
        public void SetupAccountsControl(GoogleAccounts googleAccounts)
        {
            FillGoogleAccounts(googleAccounts, Settings.Instance);
            AddEventHandlers(googleAccounts, Settings.Instance);
        }

        /// <summary>
        /// Refreshes the source selection without adding items or handlers, then realigns the
        /// conflicts and real-time controls to the stored source.
        /// </summary>
        public void UpdateSourceControl<T>(T control, T conflictsControl, object realtimeCheckBox)
        {
            SetupComboBox(control, null, typeof(EnumContactsSourceTypes),
                          (int)Settings.Instance.SourceType, null, isUpdate: true);
            SourceSelectionChangedHandler(control, conflictsControl, realtimeCheckBox);
        }

        /// <summary>
        /// Shows the stored conflict rule again, for example after the source handler has forced
        /// it.
        /// </summary>
        public void UpdateConflictsControl<T>(T control)
        {
            SetupComboBox(control, null, typeof(EnumConflictTypes),
                          (int)Settings.Instance.ConflictType, null, isUpdate: true);
        }

        /// <summary>
        /// Refreshes the check state from IsRealTimeUpdate without adding another Click handler.
        /// </summary>
        public void UpdateRealtimeControl<T>(T control)
        {
            SetupCheckBox(control, null, Settings.Instance.IsRealTimeUpdate, isUpdate: true);
        }

        /// <summary>
        /// Stores the Checked state in FilterContactsByEmail each time the box is clicked.
        /// </summary>
        public void SetupFilterContactsByEmailCheckBox<T>(T control)
        {
            Action<object> clickAction = (sender) =>
            {
                if (sender is RibbonCheckBox)
                {
                    Settings.Instance.FilterContactsByEmail = (sender as RibbonCheckBox).Checked;
                }
                else
                {
                    if (sender is System.Windows.Forms.CheckBox)
                    {
                        Settings.Instance.FilterContactsByEmail = (sender as System.Windows.Forms.CheckBox).Checked;
                    }
                }
            };

            SetupCheckBox(control, clickAction, Settings.Instance.FilterContactsByEmail);
        }

        /// <summary>
        /// Stores the Checked state in FilterContactsByPhone each time the box is clicked.
        /// </summary>
        public void SetupFilterContactsByPhoneCheckBox<T>(T control)
        {
            Action<object> clickAction = (sender) =>
            {
                if (sender is RibbonCheckBox)
                {
                    Settings.Instance.FilterContactsByPhone = (sender as RibbonCheckBox).Checked;
                }
                else
                {
                    if (sender is System.Windows.Forms.CheckBox)
                    {
                        Settings.Instance.FilterContactsByPhone = (sender as System.Windows.Forms.CheckBox).Checked;
                    }
                }
            };

            SetupCheckBox(control, clickAction, Settings.Instance.FilterContactsByPhone);
        }
    }
}
