/*
 * Option dialog whose arashi filter checkbox turns its two numeric inputs on and off together.
 */
using System;
using System.Windows.Forms;
using FNF.Utility;

namespace FC2Live
{
	public partial class FormOption : Form
	{
		public FormOption(BouyomiChanClient bouyomichan)
		{
			InitializeComponent();
		}

		// 荒らしフィルタを使うときだけ長さを入力できる
		private void checkBox_ArashiFilter_CheckedChanged(object sender, EventArgs e)
		{
			// Reads Checked on each change, so both inputs match the box once it is toggled.
			this.numericUpDown1.Enabled = this.checkBox_ArashiFilter.Checked;
			this.numericUpDown2.Enabled = this.checkBox_ArashiFilter.Checked;
		}
	}
}
