using System;
using System.Reflection;
using System.Windows.Forms;

namespace FC2Live
{
	partial class AboutBox1 : Form
	{
		public AboutBox1()
		{
			InitializeComponent();
			Assembly assembly = Assembly.GetExecutingAssembly();
			// If the assembly lacks this attribute, GetCustomAttribute returns null and reading
			// Product throws.
			string product = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;
			this.Text = String.Format("{0} のバージョン情報", product);
			this.labelProductName.Text = product;
			this.labelVersion.Text = String.Format("バージョン {0}", assembly.GetName().Version.ToString());
			this.labelCopyright.Text = ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute))).Copyright;
		}
	}
}
