// Stand-in for the mail client, not the real host: its main window, Options dialog and folder
// picker, just enough to show and drive what the add-in adds.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;

namespace OutlookStandIn
{
    public class MainForm : Form
    {
        private readonly HostApplication app;
        private readonly ToolStrip toolStrip = new ToolStrip();
        private readonly TreeView folderTree = new TreeView { Dock = DockStyle.Left, Width = 200, HideSelection = false };
        private readonly ListBox contactsList = new ListBox { Dock = DockStyle.Fill };
        private readonly TextBox nameBox = new TextBox { Width = 160 };

        public MainForm(HostApplication app)
        {
            this.app = app;
            Text = "Mail client stand-in - " + app.Session.CurrentProfileName;
            Size = new System.Drawing.Size(640, 420);

            toolStrip.Items.Add("Options...", null, (s, e) => ShowOptions());
            foreach (HostButton button in app.Explorer.Standard.Buttons)
            {
                // The bar's buttons are read once, here. A button that the add-in adds later never
                // shows, and a caption it sets later is not seen, unlike in the host.
                toolStrip.Items.Add(button.Caption, null, (s, e) => button.PerformClick());
            }

            var actions = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34 };
            actions.Controls.Add(new Label { Text = "Name:", AutoSize = true, Padding = new Padding(0, 6, 0, 0) });
            actions.Controls.Add(nameBox);
            AddButton(actions, "New folder", () =>
            {
                HostFolder folder = SelectedFolder.SubFolders.Add(nameBox.Text);
                folderTree.SelectedNode.Nodes.Add(new TreeNode(folder.Name) { Tag = folder });
                folderTree.SelectedNode.Expand();
            });
            AddButton(actions, "New contact", () => SelectedFolder.Contacts.Add(nameBox.Text));
            AddButton(actions, "Rename contact", () =>
            {
                if (SelectedContact != null)
                    SelectedFolder.Contacts.Rename(SelectedContact, nameBox.Text);
            });
            AddButton(actions, "Delete contact", () =>
            {
                if (SelectedContact != null)
                    SelectedFolder.Contacts.Remove(SelectedContact);
            });

            folderTree.Nodes.Add(new TreeNode(app.Session.Contacts.Name) { Tag = app.Session.Contacts });
            folderTree.AfterSelect += (s, e) => ShowContacts();
            folderTree.SelectedNode = folderTree.Nodes[0];

            Controls.Add(contactsList);
            Controls.Add(folderTree);
            Controls.Add(actions);
            Controls.Add(toolStrip);
            FormClosing += (s, e) =>
            {
                // The host closes even when an add-in's Quit handler fails.
                try
                {
                    app.RaiseQuit();
                }
                catch (Exception ex)
                {
                    Program.ReportAddinError(ex);
                }
            };
        }

        private HostFolder SelectedFolder
        {
            get { return (HostFolder)folderTree.SelectedNode.Tag; }
        }

        private HostContact SelectedContact
        {
            get { return (HostContact)contactsList.SelectedItem; }
        }

        private void AddButton(Control parent, string text, Action action)
        {
            var button = new Button { Text = text, AutoSize = true };
            button.Click += (s, e) =>
            {
                // The list shows the change even when an add-in's handler of it fails.
                try
                {
                    action();
                }
                finally
                {
                    ShowContacts();
                }
            };
            parent.Controls.Add(button);
        }

        private void ShowContacts()
        {
            contactsList.Items.Clear();
            contactsList.Items.AddRange(SelectedFolder.Contacts.List.ToArray());
        }

        /// <summary>
        /// Shows the pages that the add-ins add, a tab each; OK applies them.
        /// </summary>
        private void ShowOptions()
        {
            HostPropertyPages pages = app.RaiseOptionsPagesAdd();
            using (var dialog = new Form { Text = "Options", Size = new System.Drawing.Size(460, 400), StartPosition = FormStartPosition.CenterParent })
            {
                var tabs = new TabControl { Dock = DockStyle.Fill };
                foreach (KeyValuePair<string, object> page in pages.Pages)
                {
                    var tab = new TabPage(page.Key);
                    // A page given as a ProgID string, which Outlook's PropertyPages.Add also
                    // accepts, fails this cast in this stub.
                    tab.Controls.Add((Control)page.Value);
                    tabs.TabPages.Add(tab);
                }
                dialog.Controls.Add(tabs);
                dialog.Controls.Add(PickFolderDialog.OkCancelButtons());
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (KeyValuePair<string, object> page in pages.Pages)
                    {
                        ((PropertyPage)page.Value).Apply();
                    }
                }
            }
        }
    }

    /// <summary>
    /// The host's folder picker: the folder tree, OK and Cancel.
    /// </summary>
    public static class PickFolderDialog
    {
        public static HostFolder Pick(HostFolder root)
        {
            using (var dialog = new Form { Text = "Select Folder", Size = new System.Drawing.Size(300, 340), StartPosition = FormStartPosition.CenterScreen })
            {
                var tree = new TreeView { Dock = DockStyle.Fill, HideSelection = false };
                tree.Nodes.Add(AddNodes(root));
                tree.ExpandAll();
                // Kept as it is selected: the tree loses its selection when the dialog closes.
                HostFolder picked = root;
                tree.AfterSelect += (s, e) => picked = (HostFolder)e.Node.Tag;
                tree.SelectedNode = tree.Nodes[0];
                dialog.Controls.Add(tree);
                dialog.Controls.Add(PickFolderDialog.OkCancelButtons());
                return dialog.ShowDialog() == DialogResult.OK ? picked : null;
            }
        }

        public static FlowLayoutPanel OkCancelButtons()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel });
            buttons.Controls.Add(new Button { Text = "OK", DialogResult = DialogResult.OK });
            return buttons;
        }

        private static TreeNode AddNodes(HostFolder folder)
        {
            var node = new TreeNode(folder.Name) { Tag = folder };
            foreach (HostFolder subfolder in folder.SubFolders.List)
            {
                node.Nodes.Add(AddNodes(subfolder));
            }
            return node;
        }
    }
}
