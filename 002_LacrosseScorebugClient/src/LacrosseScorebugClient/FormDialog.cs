using System.Windows.Forms;

namespace LacrosseScorebugClient
{
	/// <summary>
	/// Asks one question and takes a one-line answer.
	/// </summary>
	public partial class FormDialog : Form
	{
		public FormDialog()
		{
			InitializeComponent();
		}

		public void SetQuestionAndAnswer(string strQuestion, string strAnswer)
		{
			labelQuestion.Text = strQuestion;
			textBoxAnswer.Text = strAnswer;
		}

		public string Answer
		{
			get { return textBoxAnswer.Text; }
		}
	}
}
