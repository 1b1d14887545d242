/*
 * A wizard page that collects agent and company contact details and stores each agent's details in
 * an XML file, so choosing a stored name from the combo box refills the other fields. On load it
 * builds a one-table DataSet keyed on engineerName and reads the file into it. Callers set the
 * properties and call UpdateView to push them into the controls; ValidateUserInput reports the
 * first empty field, and UpdateData pulls the control text back into the properties and writes the
 * agent's row to the file. Edits made while handlers are attached mark the page dirty and raise
 * DataChangedEvent. Code that fills the controls itself detaches the handlers first, so those
 * fills leave the page clean.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using SystemController;
using NewMiniBatteryExplorer.Controls.Views;

namespace NewMiniBatteryExplorer.Controls.Startup_Wizard_Controls
{
	/// <summary>
	/// Summary description for Startup_AgentInfo.
	/// </summary>
	public class Startup_AgentInfo : System.Windows.Forms.UserControl, IStartup_ValidationEngineerInfoView
	{
        /// <summary>
        /// A relative name, so ReadXml and WriteXml resolve it against the process's current
        /// working directory, not the executable's folder.
        /// </summary>
        private const string m_engineersListFileName = "engineersList.xml";

        # region GUI VARIABLES

        private bool m_isDirty = false;		// track whether any of the displayed data
             						        //   has been modified by the user

        private string m_engineerName;   
        /// <summary>
        /// These backing fields are the view's data model. They change only through the properties
        /// below and UpdateData, and they reach the controls only through UpdateView.
        /// </summary>
        private string m_companyName;
        private string m_companyAddress;
        private string m_companyCity;
        private string m_companyState;
        private string m_companyZip;
        private string m_phone;
        private string m_email;
        private string m_PONumber;

        #endregion
        
        /// <summary>
        /// Holds the single engineerInfo table built in the Load handler. UpdateList, UpdateData
        /// and LookupSelectedAgentInfo reach it as Tables[0], so they need Load to have run first.
        /// </summary>
        System.Data.DataSet m_engineersDs;
		private System.Windows.Forms.GroupBox groupBox1;
        private TextBox txtPONumber;
        private Label label42;
        private TextBox txtCompanyZip;
        private TextBox txtCompanyState;
        private Label label48;
        private Label label49;
        private TextBox txtCompanyCity;
        private Label label50;
        private TextBox txtEmail;
        private TextBox txtPhone;
        private TextBox txtCompanyAddress;
        private Label label51;
        private Label label52;
        private Label label53;
        private Label label57;
        private Label label58;
        private ComboBox cboAgentName;
        private TextBox txtCompanyName;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Attaches the control handlers here. Each EnableEvents(true) adds another subscription,
        /// so every later call to it should follow an EnableEvents(false), as in UpdateView and
        /// UpdateData.
        /// </summary>
        public Startup_AgentInfo()
		{
			InitializeComponent();
            m_isDirty = false;
            m_engineersDs = new DataSet();
            EnableEvents(true);
        }

        /// <summary>
        /// Builds the engineer table schema and loads the saved list. The GetService check is true
        /// only when a designer host is present, so the file and SystemControllerClass are not
        /// touched while the control is open in the designer.
        /// </summary>
        private void Startup_AgentInfo_Load ( object sender , EventArgs e )
        {
            if ( this.GetService ( typeof ( System.ComponentModel.Design.IDesignerHost ) ) == null )
            {
                
                // Replaces the MaxLength values set in InitializeComponent with the limits held by
                // SystemControllerClass.
                this.SetupUserInputMaxLengths();

                // Clear removes rows from any tables already in the set but leaves the tables
                // themselves in place.
                m_engineersDs.Clear();
                DataTable engTable = new DataTable("engineerInfo");

                DataColumn engineerName = new DataColumn("engineerName" , typeof(System.String));
                engTable.Columns.Add ( engineerName );
                DataColumn[] keyCols = {engineerName};
                // Because engineerName is the primary key, the table rejects two rows with the
                // same name. UpdateData therefore looks a name up with Find and updates the
                // existing row instead of adding a second one.
                engTable.PrimaryKey = keyCols;

                // The other eight columns are plain strings. The engineerName variable is simply
                // reused to hold each new column.
                engineerName = new DataColumn("companyName" , typeof ( System.String ) );
                engTable.Columns.Add(engineerName);
                engineerName = new DataColumn("companyAddress", typeof(System.String));
                engTable.Columns.Add(engineerName);
                engineerName = new DataColumn("companyCity" , typeof ( System.String ) );
                engTable.Columns.Add(engineerName);
                engineerName = new DataColumn("companyState" , typeof ( System.String ) );
                engTable.Columns.Add(engineerName);
                engineerName = new DataColumn("companyZip" , typeof ( System.String ) );
                engTable.Columns.Add(engineerName);
                engineerName = new DataColumn("phone" , typeof ( System.String ) );
                engTable.Columns.Add(engineerName);
                engineerName = new DataColumn("email" , typeof ( System.String ) );
                engTable.Columns.Add(engineerName);
                engineerName = new DataColumn( "PONumber" , typeof ( System.String ) );
                engTable.Columns.Add(engineerName);
                
                // The table is added before ReadXml so that the file's rows load into this schema
                // with its key.
                m_engineersDs.Tables.Add(engTable);

                bool b_doSave = false;
                try 
                {
                    // Any failure here, whether the file is missing or cannot be parsed, is only
                    // logged. The flag then triggers a write.
                    m_engineersDs.ReadXml(m_engineersListFileName);
                }
                catch ( Exception )
                {
                    System.Diagnostics.Debug.WriteLine("Warning: Unable to load startup engineers xml file.");
                    b_doSave = true;
                }            

                if (b_doSave)
                {
                    // Writes the table's current rows to the file. This creates the file on first
                    // run and replaces an unreadable one.
                    SaveFile();
                }
            }
        }

        private void SetupUserInputMaxLengths()
        {
            this.cboAgentName.MaxLength = SystemControllerClass.Instance.GuiStrLength_AgentInfoName;
            this.txtCompanyName.MaxLength = SystemControllerClass.Instance.GuiStrLength_AgentInfoCompanyName;
            this.txtCompanyAddress.MaxLength = SystemControllerClass.Instance.GuiStrLength_AgentInfoCompanyAddress;
            this.txtCompanyCity.MaxLength = SystemControllerClass.Instance.GuiStrLength_AgentInfoCompanyCity;
            this.txtCompanyState.MaxLength = SystemControllerClass.Instance.GuiStrLength_AgentInfoCompanyState;
            this.txtCompanyZip.MaxLength = SystemControllerClass.Instance.GuiStrLength_AgentInfoCompanyZip;
            this.txtPhone.MaxLength = SystemControllerClass.Instance.GuiStrLength_AgentInfoPhone;
            this.txtEmail.MaxLength = SystemControllerClass.Instance.GuiStrLength_AgentInfoEmail;
            this.txtPONumber.MaxLength = SystemControllerClass.Instance.GuiStrLength_AgentInfoPONumber;
        }

        /// <summary>
        /// Writes the whole dataset, not just the changed row. Failures go only to debug output and
        /// are not reported to the caller, so after a failed save the in-memory list and the file
        /// can differ.
        /// </summary>
        private void SaveFile()
        {
            try
            {
                m_engineersDs.WriteXml(m_engineersListFileName);
            }
            catch ( Exception ex )
            {
                System.Diagnostics.Debug.WriteLine("ERROR: Can't save engineers list xml file:");
                System.Diagnostics.Debug.WriteLine(ex.ToString());
            }
        }

        private void UpdateList()
        {
            // The view has no sort, so names appear in the combo in the table's row order.
            DataView engineersView = new DataView(this.m_engineersDs.Tables[0]);
            this.cboAgentName.Items.Clear();
            foreach (DataRowView drv in engineersView)
            {
                this.cboAgentName.Items.Add((Object)(String)drv["engineerName"]);
            }
            // Clearing the selection and text here means callers that want a name shown must set
            // Text afterwards, as UpdateView and UpdateData do. With handlers attached, these two
            // assignments could raise SelectedIndexChanged and TextChanged.
            this.cboAgentName.SelectedIndex = -1;
            this.cboAgentName.Text = "";
        }

        #region IView Members

        // ====================================================
        // IView members
        // ====================================================
        
        public string EngineerName { get { return this.m_engineerName; } set { this.m_engineerName = value; } }
        public string CompanyName { get { return this.m_companyName; } set { this.m_companyName = value; } }
        public string CompanyAddress { get { return this.m_companyAddress; } set { this.m_companyAddress = value; } }
        public string CompanyCity { get { return this.m_companyCity; } set { this.m_companyCity = value; } }
        public string CompanyState { get { return this.m_companyState; } set { this.m_companyState = value; } }
        public string CompanyZip { get { return this.m_companyZip; } set { this.m_companyZip = value; } }
        public string Phone { get { return this.m_phone; } set { this.m_phone = value; } }
        public string Email { get { return this.m_email; } set { this.m_email = value; } }
        public string PONumber { get { return this.m_PONumber; } set { this.m_PONumber = value; } }

        // Event that is raised by the view whenever anything in the view is changed
        public event EventHandler DataChangedEvent;

        /// <summary>
        /// Becomes true after any text change made while handlers are attached. UpdateView and
        /// UpdateData reset it to false.
        /// </summary>
        public bool IsDirty
        {
            get
            {
                return this.m_isDirty;
            }
        }

        /// <summary>
        /// Pushes the backing fields into the controls. UpdateList runs first because it clears the
        /// combo text, which is then set from m_engineerName. None of these assignments mark the
        /// page dirty, because the handlers are detached.
        /// </summary>
        public void UpdateView()
        {
            // Disable events first to prevent event handlers from firing
            this.EnableEvents(false);
            UpdateList();

            this.cboAgentName.Text = this.m_engineerName;
            this.txtCompanyName.Text = this.m_companyName;
            this.txtCompanyAddress.Text = this.m_companyAddress;
            this.txtCompanyCity.Text = this.m_companyCity;
            this.txtCompanyState.Text = this.m_companyState;
            this.txtCompanyZip.Text = this.m_companyZip;
            this.txtPhone.Text = this.m_phone;
            this.txtEmail.Text = this.m_email;
            this.txtPONumber.Text = this.m_PONumber;
            // Clears any dirty state left from earlier edits, since the controls now match the
            // fields.
            this.m_isDirty = false;

            //set focus to the first field
            this.txtCompanyName.Focus();

            // Renable events
            this.EnableEvents(true);
        }

        // Move data from GUI items into member variables - called to update the data before saving
        public void UpdateData()
        {
            // Copies the control text into the fields before the list is touched, so the lookup
            // below uses the name exactly as it is in the combo.
            this.m_engineerName = this.cboAgentName.Text;
            this.m_companyName = this.txtCompanyName.Text;
            this.m_companyAddress = this.txtCompanyAddress.Text;
            this.m_companyCity = this.txtCompanyCity.Text;
            this.m_companyState = this.txtCompanyState.Text;
            this.m_companyZip = this.txtCompanyZip.Text;
            this.m_phone = this.txtPhone.Text;
            this.m_email = this.txtEmail.Text;
            this.m_PONumber = this.txtPONumber.Text;
            this.m_isDirty = false;

            // Events are off while the list and name are refreshed, so saving leaves the page clean.
            this.EnableEvents(false);

            //update the name and values in the engineersLists xml file
            DataView engineersView = new DataView(this.m_engineersDs.Tables[0]);
            engineersView.Sort = "engineerName";
            // Sort must be set before Find, which searches on the sort column. Find returns -1
            // when no row has this name.
            int index = engineersView.Find((object)this.m_engineerName);
            DataRowView thisEngineer;

            // For a name already stored, its row is overwritten in place. The list length is
            // unchanged and the combo is not rebuilt.
            if (index >=0)
            {
                thisEngineer = engineersView[index];
                thisEngineer.Row["engineerName"] = (object)this.m_engineerName;
                thisEngineer.Row["companyName"] = (object)this.m_companyName;
                thisEngineer.Row["companyAddress"] = (object)this.m_companyAddress;
                thisEngineer.Row["companyCity"] = (object)this.m_companyCity;
                thisEngineer.Row["companyState"] = (object)this.m_companyState;
                thisEngineer.Row["companyZip"] = (object)this.m_companyZip;
                thisEngineer.Row["phone"] = (object)this.m_phone;
                thisEngineer.Row["email"] = (object)this.m_email;
                thisEngineer.Row["PONumber"] = (object)this.m_PONumber;
            }
            else
            {
                // AddNew returns a row with this table's columns. It is filled here and added to
                // the table explicitly below.
                thisEngineer = engineersView.AddNew();
                thisEngineer.Row["engineerName"] = (object)this.m_engineerName;
                thisEngineer.Row["companyName"] = (object)this.m_companyName;
                thisEngineer.Row["companyAddress"] = (object)this.m_companyAddress;
                thisEngineer.Row["companyCity"] = (object)this.m_companyCity;
                thisEngineer.Row["companyState"] = (object)this.m_companyState;
                thisEngineer.Row["companyZip"] = (object)this.m_companyZip;
                thisEngineer.Row["phone"] = (object)this.m_phone;
                thisEngineer.Row["email"] = (object)this.m_email;
                thisEngineer.Row["PONumber"] = (object)this.m_PONumber;

                // Only keep 10 previous engineers and delete the first engineer in the sorted list when limit is reached
                if ( engineersView.Count > 10 )
                {
                    engineersView.Delete(0);
                }
                // Puts the filled row into the table. UpdateList then rebuilds the combo so the
                // new name is listed; this clears the combo text, which is restored after the
                // save.
                engineersView.Table.Rows.Add(thisEngineer.Row);
                UpdateList();
            }
            // Runs on both paths, so every UpdateData call rewrites the file.
            this.SaveFile();
            this.cboAgentName.Text = this.m_engineerName;
            this.EnableEvents(true);
        }

        /// <summary>
        /// Starts from a passed result with empty field name and reason, then tests the fields in
        /// screen order. Only the first empty field is reported; later empty ones show up only
        /// after it is filled. Only length is tested, so a field holding just spaces passes.
        /// </summary>
        public ViewValidationResult ValidateUserInput()
        {
            ViewValidationResult vResult = new ViewValidationResult(ViewValidationResult.ResultEnum.enPassed, "", "");

            // For example, with an agent name and company name filled in but no address, the
            // result is enFailed with FieldName "fldAdress" and the address reason.
            if (this.cboAgentName.Text.Length < 1)
            {
                vResult.ResultCode = ViewValidationResult.ResultEnum.enFailed;
                vResult.FieldName = "AgentName";
                vResult.Reason =  "Provide an agent name";
            }
                            
            else if (this.txtCompanyName.Text.Length < 1)
            {
                vResult.FieldName = "fldCompanyName";
                vResult.Reason = "Company Name field is required";
                vResult.ResultCode = ViewValidationResult.ResultEnum.enFailed;
            }
            else if (this.txtCompanyAddress.Text.Length < 1)
            {
                vResult.FieldName = "fldAdress";
                vResult.Reason = "Address field is required";
                vResult.ResultCode = ViewValidationResult.ResultEnum.enFailed;
            }
            else if (this.txtCompanyCity.Text.Length < 1)
            {
                vResult.FieldName = "fldCity";
                vResult.Reason = "City field is required";
                vResult.ResultCode = ViewValidationResult.ResultEnum.enFailed;
            }
            else if (this.txtCompanyState.Text.Length < 1)
            {
                vResult.FieldName = "fldState";
                vResult.Reason = "State field is required";
                vResult.ResultCode = ViewValidationResult.ResultEnum.enFailed;
            }
            else if (this.txtCompanyZip.Text.Length < 1)
            {
                vResult.FieldName = "fldZip";
                vResult.Reason = "Zip Code field is required";
                vResult.ResultCode = ViewValidationResult.ResultEnum.enFailed;
            }
            else if (this.txtPhone.Text.Length < 1)
            {
                vResult.FieldName = "fldPhone";
                vResult.Reason = "Telephone field is required";
                vResult.ResultCode = ViewValidationResult.ResultEnum.enFailed;
            }
            else if (this.txtEmail.Text.Length < 1)
            {
                vResult.FieldName = "fldEMail";
                vResult.Reason = "EMail field is required";
                vResult.ResultCode = ViewValidationResult.ResultEnum.enFailed;
            }
            else if (this.txtPONumber.Text.Length < 1)
            {
                vResult.FieldName = "fldRefPO";
                vResult.Reason = "Ref/PO/Ticket# field is required";
                vResult.ResultCode = ViewValidationResult.ResultEnum.enFailed;
            }
            return vResult;
        }

        /// <summary>
        /// Adds or removes nine TextChanged subscriptions, one on the combo and one on each of the
        /// eight text boxes, plus the combo's SelectedIndexChanged and Validated. Removing with a
        /// new delegate works because delegates match on target and method, and removing a handler
        /// that is not attached does nothing.
        /// </summary>
        public void EnableEvents(bool b_enabled)
        {
            if (b_enabled)
            {
                this.cboAgentName.SelectedIndexChanged += new EventHandler(cboAgentName_SelectedIndexChanged);
                this.cboAgentName.Validated += new EventHandler(cboAgentName_Validated);
                this.cboAgentName.TextChanged += new EventHandler(OnTextChanged);
                this.txtCompanyName.TextChanged += new EventHandler(OnTextChanged);
                this.txtCompanyAddress.TextChanged += new EventHandler(OnTextChanged);
                this.txtCompanyCity.TextChanged += new EventHandler(OnTextChanged);
                this.txtCompanyState.TextChanged += new EventHandler(OnTextChanged);
                this.txtCompanyZip.TextChanged += new EventHandler(OnTextChanged);
                this.txtPhone.TextChanged += new EventHandler(OnTextChanged);
                this.txtEmail.TextChanged += new EventHandler(OnTextChanged);
                this.txtPONumber.TextChanged += new EventHandler(OnTextChanged);
            }
            else
            {
                this.cboAgentName.SelectedIndexChanged -= new EventHandler(cboAgentName_SelectedIndexChanged);
                this.cboAgentName.Validated -= new EventHandler(cboAgentName_Validated);
                this.cboAgentName.TextChanged -= new EventHandler(OnTextChanged);
                this.txtCompanyName.TextChanged -= new EventHandler(OnTextChanged);
                this.txtCompanyAddress.TextChanged -= new EventHandler(OnTextChanged);
                this.txtCompanyCity.TextChanged -= new EventHandler(OnTextChanged);
                this.txtCompanyState.TextChanged -= new EventHandler(OnTextChanged);
                this.txtCompanyZip.TextChanged -= new EventHandler(OnTextChanged);
                this.txtPhone.TextChanged -= new EventHandler(OnTextChanged);
                this.txtEmail.TextChanged -= new EventHandler(OnTextChanged);
                this.txtPONumber.TextChanged -= new EventHandler(OnTextChanged);
            }
        }

        /// <summary>
        /// Fills the eight detail boxes from the stored row whose name matches the combo text. When
        /// called from the selection handler, the handlers are attached, so each box whose text
        /// changes raises TextChanged, which marks the page dirty and raises DataChangedEvent.
        /// </summary>
        private void LookupSelectedAgentInfo()
        {
            DataView engineersView = new DataView(this.m_engineersDs.Tables[0]);

            if (null == engineersView)
                return;
            
            engineersView.Sort = "engineerName";
            // Find needs the Sort set just above. A name typed into the combo that is not in the
            // list returns -1.
            int index = engineersView.Find((object)this.cboAgentName.Text);
            if (index >= 0)
            {
                DataRowView thisEngineer = engineersView[index];
                this.txtCompanyName.Text = (String)thisEngineer["companyName"];
                this.txtCompanyAddress.Text = (String)thisEngineer["companyAddress"];
                this.txtCompanyCity.Text = (String)thisEngineer["companyCity"];
                this.txtCompanyState.Text = (String)thisEngineer["companyState"];
                this.txtCompanyZip.Text = (String)thisEngineer["companyZip"];
                this.txtPhone.Text = (String)thisEngineer["phone"];
                this.txtEmail.Text = (String)thisEngineer["email"];
                this.txtPONumber.Text = (String)thisEngineer["PONumber"];
            }
            else
            {
                // An unmatched name blanks every detail box, so no details remain from the
                // previously selected agent.
                this.txtCompanyName.Text = "";
                this.txtCompanyAddress.Text = "";
                this.txtCompanyCity.Text = "";
                this.txtCompanyState.Text = "";
                this.txtCompanyZip.Text = "";
                this.txtPhone.Text = "";
                this.txtEmail.Text = "";
                this.txtPONumber.Text = "";
            }
        }
    #endregion

        private void cboAgentName_Validated(object sender, EventArgs e)
        {
        }

        private void cboAgentName_SelectedIndexChanged(object sender, EventArgs e)
        {
            //fills in the stored details of the selected agent
            LookupSelectedAgentInfo();
        }

        // Called when any text fields are changes - marks model as dirty
        private void OnTextChanged(object sender, EventArgs e)
        {
            // Shared by all nine text controls, so any edit, including the fills made by
            // LookupSelectedAgentInfo, goes through DoDataChanged.
            this.DoDataChanged();
        }

        // Raise any events when this model changes
        private void DoDataChanged()
        {
            // Mark the model as having changed
            this.m_isDirty = true;

            // Raise event that the view changed
            if (this.DataChangedEvent != null)
            {
                // The flag is set before the event is raised, so subscribers that read IsDirty see
                // true.
                DataChangedEvent(this, EventArgs.Empty);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is never assigned in InitializeComponent, so it stays null here. The
            // child controls are disposed by base.Dispose.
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
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtPONumber = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.txtCompanyZip = new System.Windows.Forms.TextBox();
            this.txtCompanyState = new System.Windows.Forms.TextBox();
            this.label48 = new System.Windows.Forms.Label();
            this.label49 = new System.Windows.Forms.Label();
            this.txtCompanyCity = new System.Windows.Forms.TextBox();
            this.label50 = new System.Windows.Forms.Label();
            this.txtEmail = new System.Windows.Forms.TextBox();
            this.txtPhone = new System.Windows.Forms.TextBox();
            this.txtCompanyAddress = new System.Windows.Forms.TextBox();
            this.txtCompanyName = new System.Windows.Forms.TextBox();
            this.label51 = new System.Windows.Forms.Label();
            this.label52 = new System.Windows.Forms.Label();
            this.label53 = new System.Windows.Forms.Label();
            this.label57 = new System.Windows.Forms.Label();
            this.label58 = new System.Windows.Forms.Label();
            this.cboAgentName = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.Color.Transparent;
            this.groupBox1.Controls.Add(this.txtPONumber);
            this.groupBox1.Controls.Add(this.label42);
            this.groupBox1.Controls.Add(this.txtCompanyZip);
            this.groupBox1.Controls.Add(this.txtCompanyState);
            this.groupBox1.Controls.Add(this.label48);
            this.groupBox1.Controls.Add(this.label49);
            this.groupBox1.Controls.Add(this.txtCompanyCity);
            this.groupBox1.Controls.Add(this.label50);
            this.groupBox1.Controls.Add(this.txtEmail);
            this.groupBox1.Controls.Add(this.txtPhone);
            this.groupBox1.Controls.Add(this.txtCompanyAddress);
            this.groupBox1.Controls.Add(this.txtCompanyName);
            this.groupBox1.Controls.Add(this.label51);
            this.groupBox1.Controls.Add(this.label52);
            this.groupBox1.Controls.Add(this.label53);
            this.groupBox1.Controls.Add(this.label57);
            this.groupBox1.Controls.Add(this.label58);
            this.groupBox1.Controls.Add(this.cboAgentName);
            this.groupBox1.ForeColor = System.Drawing.Color.White;
            this.groupBox1.Location = new System.Drawing.Point(3, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(461, 277);
            this.groupBox1.TabIndex = 96;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Agent Information";
            // 
            // txtPONumber
            // 
            this.txtPONumber.Location = new System.Drawing.Point(132, 243);
            this.txtPONumber.MaxLength = 19;
            this.txtPONumber.Name = "txtPONumber";
            this.txtPONumber.Size = new System.Drawing.Size(127, 20);
            this.txtPONumber.TabIndex = 104;
            this.txtPONumber.Tag = "Integer";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.Location = new System.Drawing.Point(16, 247);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(96, 13);
            this.label42.TabIndex = 113;
            this.label42.Text = "*Ref/PO/Ticket #:";
            // 
            // txtCompanyZip
            // 
            this.txtCompanyZip.Location = new System.Drawing.Point(132, 161);
            this.txtCompanyZip.MaxLength = 19;
            this.txtCompanyZip.Name = "txtCompanyZip";
            this.txtCompanyZip.Size = new System.Drawing.Size(79, 20);
            this.txtCompanyZip.TabIndex = 101;
            this.txtCompanyZip.Tag = "Integer";
            // 
            // txtCompanyState
            // 
            this.txtCompanyState.Location = new System.Drawing.Point(132, 133);
            this.txtCompanyState.MaxLength = 19;
            this.txtCompanyState.Name = "txtCompanyState";
            this.txtCompanyState.Size = new System.Drawing.Size(79, 20);
            this.txtCompanyState.TabIndex = 100;
            // 
            // label48
            // 
            this.label48.AutoSize = true;
            this.label48.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label48.ForeColor = System.Drawing.Color.White;
            this.label48.Location = new System.Drawing.Point(74, 133);
            this.label48.Name = "label48";
            this.label48.Size = new System.Drawing.Size(39, 13);
            this.label48.TabIndex = 112;
            this.label48.Text = "*State:";
            // 
            // label49
            // 
            this.label49.AutoSize = true;
            this.label49.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label49.ForeColor = System.Drawing.Color.White;
            this.label49.Location = new System.Drawing.Point(55, 161);
            this.label49.Name = "label49";
            this.label49.Size = new System.Drawing.Size(57, 13);
            this.label49.TabIndex = 111;
            this.label49.Text = "*Zip Code:";
            // 
            // txtCompanyCity
            // 
            this.txtCompanyCity.Location = new System.Drawing.Point(132, 105);
            this.txtCompanyCity.MaxLength = 29;
            this.txtCompanyCity.Name = "txtCompanyCity";
            this.txtCompanyCity.Size = new System.Drawing.Size(311, 20);
            this.txtCompanyCity.TabIndex = 99;
            // 
            // label50
            // 
            this.label50.AutoSize = true;
            this.label50.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label50.ForeColor = System.Drawing.Color.White;
            this.label50.Location = new System.Drawing.Point(82, 105);
            this.label50.Name = "label50";
            this.label50.Size = new System.Drawing.Size(31, 13);
            this.label50.TabIndex = 110;
            this.label50.Text = "*City:";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(132, 217);
            this.txtEmail.MaxLength = 49;
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(313, 20);
            this.txtEmail.TabIndex = 103;
            // 
            // txtPhone
            // 
            this.txtPhone.Location = new System.Drawing.Point(132, 189);
            this.txtPhone.MaxLength = 19;
            this.txtPhone.Name = "txtPhone";
            this.txtPhone.Size = new System.Drawing.Size(129, 20);
            this.txtPhone.TabIndex = 102;
            // 
            // txtCompanyAddress
            // 
            this.txtCompanyAddress.Location = new System.Drawing.Point(132, 77);
            this.txtCompanyAddress.MaxLength = 39;
            this.txtCompanyAddress.Name = "txtCompanyAddress";
            this.txtCompanyAddress.Size = new System.Drawing.Size(311, 20);
            this.txtCompanyAddress.TabIndex = 98;
            // 
            // txtCompanyName
            // 
            this.txtCompanyName.Location = new System.Drawing.Point(132, 51);
            this.txtCompanyName.MaxLength = 39;
            this.txtCompanyName.Name = "txtCompanyName";
            this.txtCompanyName.Size = new System.Drawing.Size(311, 20);
            this.txtCompanyName.TabIndex = 97;
            // 
            // label51
            // 
            this.label51.AutoSize = true;
            this.label51.Location = new System.Drawing.Point(29, 217);
            this.label51.Name = "label51";
            this.label51.Size = new System.Drawing.Size(83, 13);
            this.label51.TabIndex = 109;
            this.label51.Text = "*E-mail Address:";
            // 
            // label52
            // 
            this.label52.AutoSize = true;
            this.label52.Location = new System.Drawing.Point(27, 189);
            this.label52.Name = "label52";
            this.label52.Size = new System.Drawing.Size(85, 13);
            this.label52.TabIndex = 108;
            this.label52.Text = "*Phone Number:";
            // 
            // label53
            // 
            this.label53.AutoSize = true;
            this.label53.Location = new System.Drawing.Point(60, 77);
            this.label53.Name = "label53";
            this.label53.Size = new System.Drawing.Size(52, 13);
            this.label53.TabIndex = 107;
            this.label53.Text = "*Address:";
            // 
            // label57
            // 
            this.label57.AutoSize = true;
            this.label57.Location = new System.Drawing.Point(23, 51);
            this.label57.Name = "label57";
            this.label57.Size = new System.Drawing.Size(89, 13);
            this.label57.TabIndex = 106;
            this.label57.Text = "*Company Name:";
            // 
            // label58
            // 
            this.label58.AutoSize = true;
            this.label58.Location = new System.Drawing.Point(39, 23);
            this.label58.Name = "label58";
            this.label58.Size = new System.Drawing.Size(73, 13);
            this.label58.TabIndex = 105;
            this.label58.Text = "*Agent Name:";
            // 
            // cboAgentName
            // 
            this.cboAgentName.FormattingEnabled = true;
            this.cboAgentName.Location = new System.Drawing.Point(132, 22);
            this.cboAgentName.Name = "cboAgentName";
            this.cboAgentName.Size = new System.Drawing.Size(310, 21);
            this.cboAgentName.TabIndex = 96;
            // 
            // Startup_AgentInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(77)))), ((int)(((byte)(77))))); // Panel background color: 77,77,77
            this.Controls.Add(this.groupBox1);
            this.ForeColor = System.Drawing.Color.White;
            this.Name = "Startup_AgentInfo";
            this.Size = new System.Drawing.Size(467, 295);
            this.Load += new System.EventHandler(this.Startup_AgentInfo_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion
    }
}
