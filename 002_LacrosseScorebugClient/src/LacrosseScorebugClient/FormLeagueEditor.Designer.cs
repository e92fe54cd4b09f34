namespace LacrosseScorebugClient
{
	partial class FormLeagueEditor
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		#region Windows Form Designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose( bool disposing )
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLeagueEditor));
			this.label1 = new System.Windows.Forms.Label();
			this.comboBoxLeague = new System.Windows.Forms.ComboBox();
			this.buttonNew = new System.Windows.Forms.Button();
			this.buttonDelete = new System.Windows.Forms.Button();
			this.buttonRename = new System.Windows.Forms.Button();
			this.DgvTeams = new System.Windows.Forms.DataGridView();
			this.ColTmID = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColTmName = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColTmCity = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColTmCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColTmController = new System.Windows.Forms.DataGridViewComboBoxColumn();
			this.buttonDeleteTeam = new System.Windows.Forms.Button();
			this.buttonAddTeam = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.DgvTeams)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(9, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(54, 16);
			this.label1.TabIndex = 9;
			this.label1.Text = "League";
			// 
			// comboBoxLeague
			// 
			this.comboBoxLeague.BackColor = System.Drawing.Color.Black;
			this.comboBoxLeague.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxLeague.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.comboBoxLeague.ForeColor = System.Drawing.Color.GreenYellow;
			this.comboBoxLeague.FormattingEnabled = true;
			this.comboBoxLeague.Location = new System.Drawing.Point(64, 6);
			this.comboBoxLeague.Name = "comboBoxLeague";
			this.comboBoxLeague.Size = new System.Drawing.Size(175, 24);
			this.comboBoxLeague.TabIndex = 8;
			this.comboBoxLeague.SelectedIndexChanged += new System.EventHandler(this.comboBoxLeague_SelectedIndexChanged);
			// 
			// buttonNew
			// 
			this.buttonNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonNew.Location = new System.Drawing.Point(768, 38);
			this.buttonNew.Name = "buttonNew";
			this.buttonNew.Size = new System.Drawing.Size(120, 27);
			this.buttonNew.TabIndex = 10;
			this.buttonNew.Text = "New League";
			this.buttonNew.UseVisualStyleBackColor = true;
			this.buttonNew.Click += new System.EventHandler(this.buttonNew_Click);
			// 
			// buttonDelete
			// 
			this.buttonDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonDelete.Location = new System.Drawing.Point(768, 104);
			this.buttonDelete.Name = "buttonDelete";
			this.buttonDelete.Size = new System.Drawing.Size(120, 27);
			this.buttonDelete.TabIndex = 11;
			this.buttonDelete.Text = "Delete League";
			this.buttonDelete.UseVisualStyleBackColor = true;
			this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
			// 
			// buttonRename
			// 
			this.buttonRename.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonRename.Location = new System.Drawing.Point(768, 71);
			this.buttonRename.Name = "buttonRename";
			this.buttonRename.Size = new System.Drawing.Size(120, 27);
			this.buttonRename.TabIndex = 13;
			this.buttonRename.Text = "Rename League";
			this.buttonRename.UseVisualStyleBackColor = true;
			this.buttonRename.Click += new System.EventHandler(this.buttonRename_Click);
			// 
			// DgvTeams
			// 
			this.DgvTeams.AllowUserToResizeRows = false;
			dataGridViewCellStyle1.BackColor = System.Drawing.Color.LemonChiffon;
			dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.Blue;
			dataGridViewCellStyle1.SelectionForeColor = System.Drawing.Color.Gold;
			this.DgvTeams.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
			this.DgvTeams.BackgroundColor = System.Drawing.Color.Silver;
			this.DgvTeams.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.DgvTeams.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColTmID,
            this.ColTmName,
            this.ColTmCity,
            this.ColTmCode,
            this.ColTmController});
			dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = System.Drawing.Color.WhiteSmoke;
			dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = System.Drawing.Color.Black;
			dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.Blue;
			dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Gold;
			dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
			this.DgvTeams.DefaultCellStyle = dataGridViewCellStyle2;
			this.DgvTeams.GridColor = System.Drawing.Color.DimGray;
			this.DgvTeams.Location = new System.Drawing.Point(12, 38);
			this.DgvTeams.MultiSelect = false;
			this.DgvTeams.Name = "DgvTeams";
			this.DgvTeams.RowHeadersWidth = 24;
			this.DgvTeams.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.DgvTeams.Size = new System.Drawing.Size(746, 321);
			this.DgvTeams.TabIndex = 49;
			this.DgvTeams.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.DgvTeams_CellEndEdit);
			this.DgvTeams.SelectionChanged += new System.EventHandler(this.DgvTeams_SelectionChanged);
			this.DgvTeams.UserDeletedRow += new System.Windows.Forms.DataGridViewRowEventHandler(this.DgvTeams_UserDeletedRow);
			// 
			// ColTmID
			// 
			this.ColTmID.HeaderText = "ID";
			this.ColTmID.Name = "ColTmID";
			this.ColTmID.Visible = false;
			// 
			// ColTmName
			// 
			this.ColTmName.HeaderText = "Team Name";
			this.ColTmName.Name = "ColTmName";
			this.ColTmName.Width = 200;
			// 
			// ColTmCity
			// 
			this.ColTmCity.HeaderText = "City";
			this.ColTmCity.Name = "ColTmCity";
			this.ColTmCity.Width = 180;
			// 
			// ColTmCode
			// 
			this.ColTmCode.HeaderText = "Code";
			this.ColTmCode.Name = "ColTmCode";
			// 
			// ColTmController
			// 
			this.ColTmController.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.ColTmController.HeaderText = "Controller";
			this.ColTmController.Name = "ColTmController";
			// 
			// buttonDeleteTeam
			// 
			this.buttonDeleteTeam.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonDeleteTeam.Location = new System.Drawing.Point(764, 181);
			this.buttonDeleteTeam.Name = "buttonDeleteTeam";
			this.buttonDeleteTeam.Size = new System.Drawing.Size(120, 27);
			this.buttonDeleteTeam.TabIndex = 50;
			this.buttonDeleteTeam.Text = "Delete Team";
			this.buttonDeleteTeam.UseVisualStyleBackColor = true;
			this.buttonDeleteTeam.Click += new System.EventHandler(this.buttonDeleteTeam_Click);
			// 
			// buttonAddTeam
			// 
			this.buttonAddTeam.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonAddTeam.Location = new System.Drawing.Point(764, 214);
			this.buttonAddTeam.Name = "buttonAddTeam";
			this.buttonAddTeam.Size = new System.Drawing.Size(120, 27);
			this.buttonAddTeam.TabIndex = 51;
			this.buttonAddTeam.Text = "Add Team";
			this.buttonAddTeam.UseVisualStyleBackColor = true;
			this.buttonAddTeam.Click += new System.EventHandler(this.buttonAddTeam_Click);
			// 
			// FormLeagueEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(896, 367);
			this.Controls.Add(this.buttonAddTeam);
			this.Controls.Add(this.buttonDeleteTeam);
			this.Controls.Add(this.comboBoxLeague);
			this.Controls.Add(this.DgvTeams);
			this.Controls.Add(this.buttonRename);
			this.Controls.Add(this.buttonDelete);
			this.Controls.Add(this.buttonNew);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormLeagueEditor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "League Editor";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormLeagueEditor_FormClosing);
			this.Load += new System.EventHandler(this.FormLeagueEditor_Load);
			((System.ComponentModel.ISupportInitialize)(this.DgvTeams)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

        private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox comboBoxLeague;
		private System.Windows.Forms.Button buttonNew;
		private System.Windows.Forms.Button buttonDelete;
		private System.Windows.Forms.Button buttonRename;
		private System.Windows.Forms.DataGridView DgvTeams;
        private System.Windows.Forms.Button buttonDeleteTeam;
		private System.Windows.Forms.Button buttonAddTeam;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTmID;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTmName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTmCity;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColTmCode;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColTmController;
	}
}
