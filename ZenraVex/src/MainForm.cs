/*
 * Finds an installed library's folder in the local-machine registry, checking the normal key first
 * and then the Wow6432Node key. It checks whether that library's DLL is already in the global
 * assembly cache and installs it there with Publish.GacInstall. On load, PrepareRegistreButtom
 * sets silentDllPath and the status label. The register handler needs that path to be set first.
 * In silent mode, loading runs the registration straight away with no message boxes and then
 * exits.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Reflection;
using System.EnterpriseServices.Internal;

namespace ZenraVex
{
	public class MainForm : Form
	{
		/// <summary>
		/// Set only after the DLL is confirmed to exist; while it stays empty, btnRegistre_Click
		/// does nothing.
		/// </summary>
		private string silentDllPath = "";

		private bool silent = false;

		private IContainer components = null;

		private Label lblStatus;

		private Label lblRegistre;

		private Button btnRegistre;

		private Button btnCancel;

		public MainForm()
		{
			InitializeComponent();
		}

		public bool Silent
		{
			get
			{
				return silent;
			}
			set
			{
				silent = value;
			}
		}

		/// <summary>
		/// Any failure here, such as a missing DLL or an unreadable assembly name, shows the error
		/// unless silent and then calls Application.Exit.
		/// </summary>
		private void PrepareRegistreButtom()
		{
			try
			{
				string installPath = GetRegistryValue("SOFTWARE\\PrivovanSoft\\DocumentCore14", "Path");
				if (string.IsNullOrEmpty(installPath))
				{
					installPath = GetRegistryValue("SOFTWARE\\Wow6432Node\\PrivovanSoft\\DocumentCore14", "Path");
					if (string.IsNullOrEmpty(installPath))
					{
						Console.WriteLine("There is no an installed PrivovanSoft.Document library.");
						Console.Read();
					}
				}
				// For example, an install path of C:\X gives C:\X\bin\Privovan.Core14.x64.dll.
				silentDllPath = Path.Combine(installPath, "bin\\Privovan.Core14.x64.dll");
				if (!File.Exists(silentDllPath))
				{
					throw new Exception("Privovan.Core14.x64.dll is not found.");
				}
				// The full name carries version and public key token, so the GAC check matches this
				// exact build; it is read without loading the file, so the load below can find the
				// GAC copy.
				string assemblyName = AssemblyName.GetAssemblyName(silentDllPath).FullName;
				if (IsDllInstalledInGac(assemblyName))
				{
					lblRegistre.ForeColor = Color.Green;
					lblRegistre.Text = "Software component installed.";
				}
				else
				{
					lblRegistre.ForeColor = Color.Red;
					lblRegistre.Text = "Registre Privovan.DocumentCore14.dll into GAC (the global assembly cache).";
				}
			}
			catch (Exception ex)
			{
				if (!Silent)
				{
					MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
				Application.Exit();
			}
		}

		/// <summary>
		/// Preparing first guarantees silentDllPath is filled before the silent registration uses
		/// it.
		/// </summary>
		private void MainForm_Load(object sender, EventArgs e)
		{
			PrepareRegistreButtom();
			if (Silent)
			{
				btnRegistre_Click(sender, e);
				Application.Exit();
			}
		}

		/// <summary>
		/// Returns null when the key or value is missing and an empty string when reading throws,
		/// so callers test both with IsNullOrEmpty.
		/// </summary>
		private static string GetRegistryValue(string registrySubKey, string registryValue)
		{
			try
			{
				using (RegistryKey registryKey = Registry.LocalMachine.OpenSubKey(registrySubKey, false))
				{
					return registryKey != null ? registryKey.GetValue(registryValue)?.ToString() : null;
				}
			}
			catch (Exception)
			{
				Console.WriteLine("Can't read the registry key " + registrySubKey + ", value " + registryValue);
				return "";
			}
		}

		/// <summary>
		/// GlobalAssemblyCache is true only when the runtime resolved the name to the GAC copy; any
		/// load failure counts as not installed.
		/// </summary>
		public bool IsDllInstalledInGac(string assemblyName)
		{
			try
			{
				return Assembly.Load(assemblyName).GlobalAssemblyCache;
			}
			catch (Exception)
			{
				return false;
			}
		}

		private void btnCancel_Click(object o, EventArgs e)
		{
			Close();
		}

		private void btnRegistre_Click(object o, EventArgs e)
		{
			try
			{
				if (string.IsNullOrEmpty(silentDllPath))
				{
					return;
				}
				Publish publish = new Publish();
				publish.GacInstall(silentDllPath);
				if (!Silent)
				{
					MessageBox.Show("Privovan.DocumentCore14.dll was successfully registered in the GAC.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				lblRegistre.ForeColor = Color.Green;
				lblRegistre.Text = "Software component installed.";
			}
			catch (Exception ex)
			{
				if (!Silent)
				{
					MessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
			finally
			{
				// In silent mode the exit is left to MainForm_Load, which calls Application.Exit
				// after this handler returns.
				if (!Silent)
				{
					Application.Exit();
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(MainForm));
			lblStatus = new Label();
			lblRegistre = new Label();
			btnRegistre = new Button();
			btnCancel = new Button();
			SuspendLayout();
			lblStatus.AutoSize = true;
			lblStatus.Location = new Point(44, 21);
			lblStatus.Name = "lblStatus";
			lblStatus.Size = new Size(95, 13);
			lblStatus.TabIndex = 0;
			lblStatus.Text = "Required components are not installed.";
			lblRegistre.AutoSize = true;
			lblRegistre.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
			lblRegistre.Location = new Point(145, 21);
			lblRegistre.Name = "lblRegistre";
			lblRegistre.Size = new Size(17, 13);
			lblRegistre.TabIndex = 1;
			lblRegistre.Text = "...";
			btnRegistre.Location = new Point(45, 68);
			btnRegistre.Name = "btnRegistre";
			btnRegistre.Size = new Size(94, 23);
			btnRegistre.TabIndex = 2;
			btnRegistre.Text = "Registre DLL to GAC";
			btnRegistre.UseVisualStyleBackColor = true;
			btnRegistre.Click += btnRegistre_Click;
			btnCancel.Location = new Point(145, 68);
			btnCancel.Name = "btnCancel";
			btnCancel.Size = new Size(94, 23);
			btnCancel.TabIndex = 3;
			btnCancel.Text = "Cancel";
			btnCancel.UseVisualStyleBackColor = true;
			btnCancel.Click += btnCancel_Click;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(282, 113);
			Controls.Add(btnCancel);
			Controls.Add(btnRegistre);
			Controls.Add(lblRegistre);
			Controls.Add(lblStatus);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			Icon = (Icon)componentResourceManager.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "MainForm";
			StartPosition = FormStartPosition.CenterScreen;
			Text = "Privovan.DocumentCore14 Deployment Package";
			Load += MainForm_Load;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
