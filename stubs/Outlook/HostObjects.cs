// Stand-in for the mail client, not the real host: plain in-memory objects that implement the
// host types that the add-in calls, and nothing beyond them.
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace OutlookStandIn
{
    public class HostApplication : Application
    {
        public readonly HostNameSpace Session;
        public readonly HostExplorer Explorer = new HostExplorer();

        public event ApplicationEvents_11_OptionsPagesAddEventHandler OptionsPagesAdd;
        public event ApplicationEvents_11_QuitEventHandler Quit;

        public HostApplication(string profileName)
        {
            Session = new HostNameSpace(profileName);
        }

        public string Version
        {
            // This is a fixed value here, whatever is installed, unlike the host, which reports
            // its own installed version.
            get { return "16.0.0.0"; }
        }

        public NameSpace GetNamespace(string Type)
        {
            // Type is ignored here and any name gives the session. Outlook supports only "MAPI".
            return Session;
        }

        public Explorer ActiveExplorer()
        {
            return Explorer;
        }

        /// <summary>
        /// Raises OptionsPagesAdd and gives the pages that its handlers added.
        /// </summary>
        public HostPropertyPages RaiseOptionsPagesAdd()
        {
            var pages = new HostPropertyPages();
            if (OptionsPagesAdd != null)
                OptionsPagesAdd(pages);
            return pages;
        }

        public void RaiseQuit()
        {
            if (Quit != null)
                Quit();
        }
    }

    public class HostPropertyPages : PropertyPages
    {
        public readonly List<KeyValuePair<string, object>> Pages = new List<KeyValuePair<string, object>>();

        public void Add(object Page, string Title)
        {
            Pages.Add(new KeyValuePair<string, object>(Title, Page));
        }
    }

    public class HostNameSpace : NameSpace
    {
        public readonly HostFolder Contacts = new HostFolder("Contacts", @"\\Personal Folders");

        public HostNameSpace(string profileName)
        {
            CurrentProfileName = profileName;
        }

        public string CurrentProfileName { get; private set; }

        /// <summary>
        /// The contacts folder is the only default folder here.
        /// </summary>
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            return Contacts;
        }

        public MAPIFolder PickFolder()
        {
            // Only the contacts folder and its subfolders can be picked here, where Outlook's
            // picker shows the profile's other folders too.
            return PickFolderDialog.Pick(Contacts);
        }
    }

    public class HostFolder : MAPIFolder
    {
        public readonly HostFolders SubFolders;
        public readonly HostItems Contacts = new HostItems();

        public HostFolder(string name, string parentPath)
        {
            Name = name;
            FolderPath = parentPath + @"\" + name;
            EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant();
            SubFolders = new HostFolders(this);
        }

        public string EntryID { get; private set; }
        public string Name { get; set; }
        public string FolderPath { get; private set; }

        public Folders Folders
        {
            get { return SubFolders; }
        }

        public Items Items
        {
            get { return Contacts; }
        }
    }

    public class HostFolders : Folders
    {
        private readonly HostFolder parent;
        public readonly List<HostFolder> List = new List<HostFolder>();

        public event FoldersEvents_FolderAddEventHandler FolderAdd;

        public HostFolders(HostFolder parent)
        {
            this.parent = parent;
        }

        public HostFolder Add(string name)
        {
            var folder = new HostFolder(name, parent.FolderPath);
            List.Add(folder);
            if (FolderAdd != null)
                FolderAdd(folder);
            return folder;
        }

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }

    /// <summary>
    /// Contacts of a folder; like the host, ItemRemove fires after the removal and names no item.
    /// </summary>
    public class HostItems : Items
    {
        public readonly List<HostContact> List = new List<HostContact>();

        public event ItemsEvents_ItemAddEventHandler ItemAdd;
        public event ItemsEvents_ItemChangeEventHandler ItemChange;
        public event ItemsEvents_ItemRemoveEventHandler ItemRemove;

        public HostContact Add(string fullName)
        {
            var contact = new HostContact { FullName = fullName };
            List.Add(contact);
            if (ItemAdd != null)
                ItemAdd(contact);
            return contact;
        }

        public void Rename(HostContact contact, string fullName)
        {
            contact.FullName = fullName;
            if (ItemChange != null)
                ItemChange(contact);
        }

        public void Remove(HostContact contact)
        {
            List.Remove(contact);
            if (ItemRemove != null)
                ItemRemove();
        }

        public IEnumerator GetEnumerator()
        {
            return List.GetEnumerator();
        }
    }

    public class HostContact : ContactItem
    {
        public string EntryID { get; } = Guid.NewGuid().ToString("N").ToUpperInvariant();

        public string FullName { get; set; }

        public override string ToString()
        {
            return FullName;
        }
    }

    public class HostExplorer : Explorer
    {
        public readonly HostCommandBar Standard = new HostCommandBar();

        public CommandBars CommandBars
        {
            get { return new HostCommandBars(Standard); }
        }
    }

    /// <summary>
    /// One command bar, "Standard".
    /// </summary>
    public class HostCommandBars : CommandBars
    {
        private readonly HostCommandBar standard;

        public HostCommandBars(HostCommandBar standard)
        {
            this.standard = standard;
        }

        public CommandBar this[object Index]
        {
            // A name other than "Standard" gives null in this stub, unlike Office, which raises an
            // error for a command bar that does not exist.
            get { return "Standard".Equals(Index) ? standard : null; }
        }
    }

    public class HostCommandBar : CommandBar, CommandBarControls
    {
        public readonly List<HostButton> Buttons = new List<HostButton>();

        public CommandBarControls Controls
        {
            get { return this; }
        }

        /// <summary>
        /// Every argument is ignored here: a plain button is always appended at the end. Office
        /// adds a control of the given Type, placed before the given Before position.
        /// </summary>
        public CommandBarButton Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            var button = new HostButton();
            Buttons.Add(button);
            return button;
        }
    }

    public class HostButton : CommandBarButton
    {
        public string Caption { get; set; }

        public event _CommandBarButtonEvents_ClickEventHandler Click;

        public void PerformClick()
        {
            bool cancelDefault = false;
            if (Click != null)
                Click(this, ref cancelDefault);
        }
    }
}
