namespace LacrosseScorebugClient
{
	partial class FormMain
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
			this.listViewTeams = new System.Windows.Forms.ListView();
			this.ColTeam = new System.Windows.Forms.ColumnHeader();
			this.ColCode = new System.Windows.Forms.ColumnHeader();
			this.ColController = new System.Windows.Forms.ColumnHeader();
			this.buttonLeagueEditor = new System.Windows.Forms.Button();
			this.buttonUpdateDatabase = new System.Windows.Forms.Button();
			this.buttonUpdateDatabaseXml = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listViewTeams
			// 
			this.listViewTeams.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColTeam,
            this.ColCode,
            this.ColController});
			this.listViewTeams.FullRowSelect = true;
			this.listViewTeams.Location = new System.Drawing.Point(12, 12);
			this.listViewTeams.Name = "listViewTeams";
			this.listViewTeams.Size = new System.Drawing.Size(420, 321);
			this.listViewTeams.TabIndex = 0;
			this.listViewTeams.UseCompatibleStateImageBehavior = false;
			this.listViewTeams.View = System.Windows.Forms.View.Details;
			// 
			// ColTeam
			// 
			this.ColTeam.Text = "Team";
			this.ColTeam.Width = 220;
			// 
			// ColCode
			// 
			this.ColCode.Text = "Code";
			this.ColCode.Width = 70;
			// 
			// ColController
			// 
			this.ColController.Text = "Controller";
			this.ColController.Width = 110;
			// 
			// buttonLeagueEditor
			// 
			this.buttonLeagueEditor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonLeagueEditor.Location = new System.Drawing.Point(442, 12);
			this.buttonLeagueEditor.Name = "buttonLeagueEditor";
			this.buttonLeagueEditor.Size = new System.Drawing.Size(170, 27);
			this.buttonLeagueEditor.TabIndex = 1;
			this.buttonLeagueEditor.Text = "League Editor";
			this.buttonLeagueEditor.UseVisualStyleBackColor = true;
			this.buttonLeagueEditor.Click += new System.EventHandler(this.buttonLeagueEditor_Click);
			// 
			// buttonUpdateDatabase
			// 
			this.buttonUpdateDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonUpdateDatabase.Location = new System.Drawing.Point(442, 45);
			this.buttonUpdateDatabase.Name = "buttonUpdateDatabase";
			this.buttonUpdateDatabase.Size = new System.Drawing.Size(170, 27);
			this.buttonUpdateDatabase.TabIndex = 2;
			this.buttonUpdateDatabase.Text = "Update Database";
			this.buttonUpdateDatabase.UseVisualStyleBackColor = true;
			this.buttonUpdateDatabase.Click += new System.EventHandler(this.buttonUpdateDatabase_Click);
			// 
			// buttonUpdateDatabaseXml
			// 
			this.buttonUpdateDatabaseXml.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.buttonUpdateDatabaseXml.Location = new System.Drawing.Point(442, 78);
			this.buttonUpdateDatabaseXml.Name = "buttonUpdateDatabaseXml";
			this.buttonUpdateDatabaseXml.Size = new System.Drawing.Size(170, 27);
			this.buttonUpdateDatabaseXml.TabIndex = 3;
			this.buttonUpdateDatabaseXml.Text = "Update Database XML";
			this.buttonUpdateDatabaseXml.UseVisualStyleBackColor = true;
			this.buttonUpdateDatabaseXml.Click += new System.EventHandler(this.buttonUpdateDatabaseXml_Click);
			// 
			// FormMain
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(624, 345);
			this.Controls.Add(this.buttonUpdateDatabaseXml);
			this.Controls.Add(this.buttonUpdateDatabase);
			this.Controls.Add(this.buttonLeagueEditor);
			this.Controls.Add(this.listViewTeams);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "FormMain";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Lacrosse Scorebug Client";
			this.Load += new System.EventHandler(this.FormMain_Load);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ListView listViewTeams;
		private System.Windows.Forms.ColumnHeader ColTeam;
		private System.Windows.Forms.ColumnHeader ColCode;
		private System.Windows.Forms.ColumnHeader ColController;
		private System.Windows.Forms.Button buttonLeagueEditor;
		private System.Windows.Forms.Button buttonUpdateDatabase;
		private System.Windows.Forms.Button buttonUpdateDatabaseXml;
	}
}
