/*
 * Lists Google accounts in a checkbox ListView with columns for the check, account name, a masked
 * password and contacts folder, and edits cells in place with a CustomEdit overlaid on the clicked
 * cell. Clicks set mEditedItem and mEditedSubitem, ShowEditLabel positions the box, and the box's
 * LostFocus commits through HandleLabelChange, which reports changes via OnAccountChanged. Return
 * commits; Esc and scroll-bar scrolling abandon the edit and remove a row being added. Only one
 * row can be checked at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Outlook4Gmail.Factories.Outlook;
using Shared.Core;
using Shared.Constants;

namespace Outlook4Gmail.Factories.DialogsAndControls
{
	public class AccountsList : System.Windows.Forms.ListView
	{
		private  System.ComponentModel.IContainer components;

		private  System.Windows.Forms.ColumnHeader Check;
		private  System.Windows.Forms.ColumnHeader Account;
		private  System.Windows.Forms.ColumnHeader Passwd;
		private  System.Windows.Forms.ColumnHeader Folder;
		private  CustomEdit label;

		/// <summary>
		/// Raised for each committed rename, password, folder change or deletion; account names the
		/// row, and for a row being added it is the new name.
		/// </summary>
		public EventHandler<EditedAccountArgs> OnAccountChanged;
		/// <summary>
		/// Raised with selected true when a click lands on a row, and false for empty space and
		/// after any deletion.
		/// </summary>
		public EventHandler<SelectedItemArgs> SelectedItemChanged;

		public class EditedAccountArgs : System.EventArgs
		{
			public string account;
			public string newAccount;
			public string newPassword;
			public ContactsFolderInfo newFolder;
			public bool newPasswordSet;
			public bool deleted;
		}

		public class SelectedItemArgs : System.EventArgs
		{
			public bool selected;
		}

		/// <summary>
		/// Row and column under edit; -1 means none, and the methods that act on the current row do
		/// nothing for it when mEditedItem is -1.
		/// </summary>
		private int mEditedSubitem;
		private int mEditedItem;
		private bool mIsPasswordEdited;
		private bool IsEditing = false;
		/// <summary>
		/// True while the edited row was just added, so abandoning or failing its first edit
		/// deletes it.
		/// </summary>
		private bool mAddingNew;
		private bool handlerCalled = false;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.Check = new System.Windows.Forms.ColumnHeader();
			this.Account = new System.Windows.Forms.ColumnHeader();
			this.Passwd = new System.Windows.Forms.ColumnHeader();
			this.Folder = new System.Windows.Forms.ColumnHeader();
			this.label = new CustomEdit();
			this.SuspendLayout();
			// 
			// Check
			// 
			this.Check.Text = "";
			this.Check.Width = 45;
			// 
			// Account
			// 
			this.Account.Text = "Account";
			// 
			// Passwd
			// 
			this.Passwd.Text = "Password";
			// 
			// Folder
			// 
			this.Folder.Text = "Folder";
			// 
			// label
			// 
			this.label.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.label.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.label.Location = new System.Drawing.Point(0, 0);
			this.label.Name = "label";
			this.label.Size = new System.Drawing.Size(100, 13);
			this.label.TabIndex = 0;
			this.label.Visible = false;
			this.label.LostFocus += new System.EventHandler(this.OnEditLostFocus);
			// 
			// Accounts
			// 
			this.CheckBoxes = true;
			this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																			  this.Check,
																			  this.Account,
																			  this.Passwd,
																			  this.Folder});
			this.Controls.Add(this.label);
			this.FullRowSelect = true;
			this.Name = "Accounts";
			this.TabIndex = 23;
			this.UseCompatibleStateImageBehavior = false;
			this.View = System.Windows.Forms.View.Details;
			this.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.AccountsList_ItemSelectionChanged);
			this.GotFocus += new System.EventHandler(this.On_GotFocus);
			this.Resize += new System.EventHandler(this.AccountsList_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion


		public AccountsList()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			this.MouseUp += new MouseEventHandler(this.OnItemMouseClick);
			this.MouseWheel += new MouseEventHandler(this.OnItemMouseWheel);
			// Checking a row unchecks every other row, so at most one account is enabled;
			// unchecking has no side effect.
			this.ItemChecked += new ItemCheckedEventHandler(delegate(Object s, ItemCheckedEventArgs e)
				{
					if (e.Item.Checked)
					{
						foreach (ListViewItem item2 in this.Items)
						{
							if (item2 != e.Item)
							{
								item2.Checked = false;
							}
						}
					}
				});
			label.ReturnPressed += new EventHandler(this.OnReturnPressed);
			label.EscPressed += new EventHandler(this.OnEscPressed);
		}

		/// <summary>
		/// The indexes are cleared before deleting, so nothing later refers to the removed row.
		/// </summary>
		public void DeleteCurrentItem()
		{
			if (mEditedItem != -1)
			{
				int item = mEditedItem;
				mEditedItem = -1;
				mEditedSubitem = -1;
				DeleteItem(item);
			}
			if (IsEditing)
			{
				label.Hide();
				label.Text = "";
			}
		}

		/// <summary>
		/// Puts folder.Name in the Folder column of the current row and reports it; account stays
		/// the existing name, and no new name or password is sent.
		/// </summary>
		public void UpdateFolderForCurrentItem(ContactsFolderInfo folder)
		{
			if (mEditedItem != -1)
			{
				EditedAccountArgs eaArgs = new EditedAccountArgs();
				eaArgs.deleted = false;
				eaArgs.newPasswordSet = false;
				eaArgs.account = this.Items[mEditedItem].SubItems[1].Text;
				this.Items[mEditedItem].SubItems[3].Text = folder.Name;
				eaArgs.newFolder = folder;
				if (OnAccountChanged != null) 
				{
					OnAccountChanged(this, eaArgs);
				}
			}
		}


		private void AccountsList_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
		}

		/// <summary>
		/// The password is not kept in the list; column 2 always shows a fixed mask.
		/// </summary>
		public void AddItem(string username, string password, bool isEnabled, string folderName)
		{
			this.Items.Add(new ListViewItem(new string[] {"", username , "**********", folderName} ));
			this.Items[this.Items.Count-1].Checked = isEnabled;
		}


		/// <summary>
		/// Appends a blank row with the default folder Contacts and opens the editor on its account
		/// column; if the name is left empty or duplicates another, HandleLabelChange removes the
		/// row.
		/// </summary>
		public void AddAndEditNewItem()
		{
			ListViewItem viewItem = new ListViewItem(new string[] {"", "", "**********", "Contacts" });
			viewItem.Font = this.Font;
			this.Items.Add(viewItem);

			mEditedItem = this.Items.Count-1;
			mEditedSubitem = 1;
			mIsPasswordEdited = false;
			mAddingNew = true;
			IsEditing = true;
			ShowEditLabel(mEditedItem, mEditedSubitem, "", mIsPasswordEdited);
			this.Parent.Invalidate(this.Bounds, true);
		}

		private void OnAddClicked(object sender, System.EventArgs args)
		{
			AddAndEditNewItem();
		}

		private void OnDeleteClicked(object sender, System.EventArgs args)
		{
			DeleteItem(mEditedItem);
		}

		/// <summary>
		/// Reports the deletion before removing the row, since the handler gets the name from
		/// column 1. Afterwards, if the remaining rows plus one fit the client height, the last row
		/// is scrolled into view; e.g. 3 rows of 17 px need 68 px, so an 80 px high list scrolls.
		/// </summary>
		private void DeleteItem(int item)
		{
			if (item == -1)
				return;
			EditedAccountArgs eaArgs = new EditedAccountArgs();
			eaArgs.deleted = true;
			eaArgs.account = this.Items[item].SubItems[1].Text;
			
			if (OnAccountChanged != null)
				OnAccountChanged(this, eaArgs);
			
			this.Items.RemoveAt(item);
			if (this.Items.Count != 0)
			{
				if ((this.Items.Count + 1) * this.Items[0].Bounds.Height <= this.ClientSize.Height)
					this.EnsureVisible(this.Items.Count - 1);
			}
			if (SelectedItemChanged != null)
			{ 
				SelectedItemArgs sArgs = new SelectedItemArgs();
				sArgs.selected = false;
				SelectedItemChanged(this, sArgs);
			}
		}

		/// <summary>
		/// The wheel closes the editor without deleting a row being added; mEditedItem is cleared
		/// first so that no row is committed when focus moves.
		/// </summary>
		private void OnItemMouseWheel(object sender, MouseEventArgs args)
		{
			if (IsEditing)
			{
				label.Hide();
				IsEditing = false;
				mEditedItem = -1;
				mAddingNew = false;
				this.Focus();
			}
		}

		/// <summary>
		/// Clicks are ignored while the edit box is open. A right-click always offers Add New and,
		/// on a row, Delete for that row.
		/// </summary>
		private void OnItemMouseClick(object sender, MouseEventArgs args)
		{
			if (IsEditing)
				return;
			// Get the item and subitem that the user clicked
			// on and use the ListViewItem's and the
			// ListViewItem.ListViewsubItem's Bounds properties
			// to position the edit controls:
			ListViewHitTestInfo info = this.HitTest(args.Location);
			SelectedItemArgs sArgs = new SelectedItemArgs();
			sArgs.selected = (info.Item != null);
			if (SelectedItemChanged != null)
				SelectedItemChanged(this, sArgs);
			if (args.Button == MouseButtons.Right)
			{
				System.Windows.Forms.ContextMenu rightClickMenu = new ContextMenu(new MenuItem[] {new MenuItem("Add New")});
				rightClickMenu.MenuItems[0].Click += new EventHandler(OnAddClicked);
				if (info.Item != null)
				{
					rightClickMenu.MenuItems.Add(new MenuItem("Delete"));
					rightClickMenu.MenuItems[1].Click += new EventHandler(OnDeleteClicked);
					mEditedItem = info.Item.Index;
				}
				rightClickMenu.Show(this, args.Location);
			}

			if (args.Button == MouseButtons.Left)
			{
				if (info.Item != null && info.SubItem != null)
				{
					// Column 0 holds the checkbox and is not editable.
					if (info.Item.SubItems.IndexOf(info.SubItem) == 0)
						return;
					mEditedItem = info.Item.Index;
					mEditedSubitem = info.Item.SubItems.IndexOf(info.SubItem);
					// The password editor opens on blanks in a masked box, so the stored password
					// is never shown; it commits only if the box reports an edit.
					mIsPasswordEdited = (mEditedSubitem == 2);
					if (mIsPasswordEdited)
						ShowEditLabel(mEditedItem, mEditedSubitem, "          ", true);
					else
						ShowEditLabel(mEditedItem, mEditedSubitem, info.SubItem.Text, false);
					IsEditing = true;
					mAddingNew = false;
				}
			}
		}

		private void OnEditLostFocus(object sender, System.EventArgs args)
		{
			HandleLabelChange();
			label.Hide();
			IsEditing = false;
			this.Parent.Invalidate(this.Bounds, true);
		}

		/// <summary>
		/// Commits the edit box if it was edited. A password is reported as typed, and the cell is
		/// masked again. A name must be non-empty and differ from every other row's name (exact,
		/// case-sensitive match); a duplicate shows an error and commits nothing. A new row with an
		/// empty or rejected name is deleted.
		/// </summary>
		private void HandleLabelChange()
		{
			// The message box and the deletion can move focus and call back in here; the flag
			// stops a nested run.
			if (handlerCalled)
				return;
			handlerCalled = true;
			bool success = false;
			if (label.Edited && mEditedItem != -1)
			{
				EditedAccountArgs eaArgs = new EditedAccountArgs();
				eaArgs.deleted = false;
				eaArgs.newPasswordSet = mIsPasswordEdited;
				eaArgs.account = this.Items[mEditedItem].SubItems[1].Text;
				
				if (mIsPasswordEdited)
				{
					this.Items[mEditedItem].SubItems[mEditedSubitem].Text = "**********";
					eaArgs.newPassword = label.Text;
					success = true;
				}
				else
				{
					if (label.Text != "")
					{
						success = true;
						foreach (ListViewItem item in this.Items)
						{
							if (item.Index != mEditedItem)
							{
								if (item.SubItems[1].Text == label.Text)
								{
									MessageBox.Show("The same account already exists. Enter unique name", ProductInfo.GenerateDialogCaption("Error"));
									success = false;
									break;
								}
							}
						}
						if (success)
						{
							this.Items[mEditedItem].SubItems[mEditedSubitem].Text = label.Text;
							eaArgs.newAccount = label.Text;
							// A new row's old name was empty, so the new name is also reported as
							// the account key.
							if (mAddingNew)
								eaArgs.account = label.Text;
						}
					}
				}
				if (OnAccountChanged != null)
				{
					if (success)
						OnAccountChanged(this, eaArgs);
				}
			}
			if (mAddingNew)
			{
				if (label.Text == "" || !success)
				{
					DeleteItem(mEditedItem);
					mEditedItem = -1;
				}
			}
			handlerCalled = false;
		}

		/// <summary>
		/// Moving focus to the list makes the edit box lose focus, which commits through
		/// OnEditLostFocus.
		/// </summary>
		private void OnReturnPressed(object sender, System.EventArgs e)
		{
			label.Hide();
			this.Focus();
		}

		/// <summary>
		/// Callers must set mEditedItem and mEditedSubitem first: only item goes to EnsureVisible,
		/// while font and bounds come from the fields. The box is inset 6 px left and 2 px down
		/// inside the cell, and Edited is reset so an untouched box commits nothing.
		/// </summary>
		private void ShowEditLabel(int item, int subitem, string text, bool password)
		{
			EnsureVisible(item);
			if (label.Font.Name != this.Items[mEditedItem].Font.Name) 
			{
				label.Font = this.Items[mEditedItem].Font;
			}
			Rectangle viewRect = this.Items[mEditedItem].SubItems[mEditedSubitem].Bounds;
			label.Location = new Point(viewRect.Left + 6, viewRect.Top + 2);
			label.Size = new Size(Columns[mEditedSubitem].Width - 6, viewRect.Height - 2);
			label.Visible = true;
			label.Text = text;
			label.UseSystemPasswordChar = password;
			label.Edited = false;
			label.Show();
			label.Focus();
		}

		/// <summary>
		/// Clears mEditedItem before moving focus away, so the commit on lost focus finds no row
		/// and drops the text.
		/// </summary>
		private void OnEscPressed(object sender, System.EventArgs e)
		{
			IsEditing = false;
			if (mAddingNew)
			{
				DeleteItem(mEditedItem);
			}
			mEditedItem = -1;
			label.Hide();
			this.Focus();
		}

		private void AccountsList_Resize(object sender, System.EventArgs e)
		{
			// Column 0 is fixed at 21 px; the others split the width 2:1:1 from a quarter less 10
			// px, e.g. width 420 gives 190, 95 and 95.
			this.Columns[0].Width = 21;
			int col1Width = this.ClientSize.Width/4 - 10;
			this.Columns[1].Width = col1Width * 2;
			this.Columns[2].Width = col1Width;
			this.Columns[3].Width = col1Width;
		}

		protected override void WndProc(ref System.Windows.Forms.Message msg)
		{
			// 0x115 and 0x114 are WM_VSCROLL and WM_HSCROLL; scrolling would leave the edit box
			// out of place, so the edit is dropped, and a row added for a new account with it.
			if (msg.Msg == 0x115 || msg.Msg == 0x114)
			{
				if (IsEditing)
				{
					IsEditing = false;
					if (mAddingNew)
						DeleteItem(mEditedItem);
					mEditedItem = -1;
					label.Hide();
				}
			}
			base.WndProc(ref msg);
		}

		protected void On_GotFocus(Object sender, EventArgs e)
		{
			this.Parent.Invalidate(this.Bounds, true);
		}

	}
}
