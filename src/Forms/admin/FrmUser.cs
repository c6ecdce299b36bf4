/*
 * Shows a dialog for adding or editing a user profile's login and password, and saves it through a
 * UserProfileListAction. The constructor sets the thread culture, builds the controls, then fills
 * the fields from the given profile and disables the login field in password-update mode. On OK,
 * each check that fails resets the field from the profile and keeps the form open. Valid input is
 * written into the profile and saved, and in Add mode UpdateList subscribers are notified before
 * the form closes.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using System.Threading;

using JalvaTor.Framework.action;
using JalvaTor.Framework.model;

using JalvaTor.Carnet.Forms.messages;
using JalvaTor.Carnet.util.enums;

namespace JalvaTor.Carnet.Forms.admin
{
	public partial class FrmUser : Form
	{
		private UserProfile currentUser;
		public UserProfileListAction currentAction;
		
		/// <summary>
		/// Compared against UserActionType values cast to uint.
		/// </summary>
		private uint frmMode = 0; //0 - Add, 1 - Edit

		#region Events

		public event UpdateListEventHandler UpdateList;
		public delegate void UpdateListEventHandler(object sender, EventArgs e);

		public virtual void OnUpdateList()
		{
			if (UpdateList != null) {
				UpdateList(this, new EventArgs());
			}
		}
		#endregion

		public FrmUser(UserProfile user, uint frmMode)
		{
			// Runs before InitializeComponent so that ApplyResources loads the localized resources
			// for this UI culture.
			SetCultureInfo(Program.appSettings.Culture);
			InitializeComponent();
			
			currentAction = new UserProfileListAction();
		    currentUser = user;
		    this.frmMode = frmMode;
		    
		    InitForm();
		}
		
		private void SetCultureInfo(string culture)
		{
			CultureInfo cInfo = new CultureInfo(culture);
			Thread.CurrentThread.CurrentCulture = cInfo;
			Thread.CurrentThread.CurrentUICulture = cInfo;
		}
		
		private void InitForm()
		{
			//Fields data
			tbLogin.Text = currentUser.Login;
			// The confirmation box stays empty, so an existing password must be retyped or the
			// match check in btnOk_Click fails.
			tbPassword1.Text = currentUser.Password;
			
			//Login is forbidden to change
			if (frmMode == (uint)UserActionType.UpdatePassword) {
				tbLogin.Enabled = false;
			}
		}

		void btnOk_Click(object sender, EventArgs e)
		{					    	
	    	//Login is empty or shorter than 3 characters
	    	if (string.IsNullOrEmpty(tbLogin.Text)) {
	    		tbLogin.Text = currentUser.Login;
	    		ErrorMessage.Show("message_error", "error_login_isempty");
	    		return;
	    	}
	    	// A login such as "ab" (length 2) is rejected, while "abc" passes.
	    	if (tbLogin.Text.Length < 3) {
	    		tbLogin.Text = currentUser.Login;
	    		ErrorMessage.Show("message_error", "error_login_istoosmall");
	    		return;
	    	}
	    	
	    	//Password
	    	if (!tbPassword1.Text.Equals(tbPassword2.Text)) {
	    		tbPassword1.Text = currentUser.Password;
	    		tbPassword2.Text = "";
	    		ErrorMessage.Show("message_error", "error_password_incorrect");
	    	    return;
	    	}
	    	// Checked after the match test, so a 21-character password typed twice is still
	    	// rejected.
	    	if (tbPassword1.Text.Length > 20) {
	    		tbPassword1.Text = currentUser.Password;
	    		tbPassword2.Text = "";
	    		ErrorMessage.Show("message_error", "error_password_incorrect_limit");
	    	    return;
	    	}
	    	
    	    try {
	    		//Save data
		    	currentUser.Login = tbLogin.Text;
		    	currentUser.Password = tbPassword1.Text;
		    	
		    	currentAction.setModel(currentUser);
		    	// A positive Id marks a stored profile to update; 0 or less means a new one to
		    	// create.
		    	if (currentUser.Id > 0) {
		    		currentAction.updateModel();
		    	} else {
		    		currentAction.createModel();
		    	}
	    	    
    	    	// Only Add mode raises UpdateList, so edits do not notify listeners.
    	    	if (frmMode == (uint)UserActionType.Add) {
	       			this.OnUpdateList();
	       		}
    	    }
	    	catch (JalvaTor.Framework.exception.AppException ex) {
    	    	ErrorMessage.ShowAndLog("message_error", ex.Message, ex);
    	    	return;
    	    }
	    	
		    this.Close();
		}
		
		void btnCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
