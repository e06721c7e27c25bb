/*
 * Drives the Stash process as one shared instance reached through GetStashApplication. Run allows
 * only one running copy per user and version by using a named mutex. It then checks or completes
 * the license, shows a splash and blocks in Application.Run on the main form. The main form
 * doubles as the current IPlan, so opening, browsing, creating and sample-creating a plan all end
 * by loading a FinancialPlan into Plan.Data. OpenPlan also records the file in recent.txt. Members
 * are explicit interface implementations, which is why the class calls itself through
 * GetStashApplication().
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win.Misc;
using System.Reflection;

namespace TorsaTo.Stash.UserInterface
{
internal class StashApplication : TorsaTo.Stash.UserInterface.Interfaces.IStashApplication
{
    // singleton
    static TorsaTo.Stash.UserInterface.Interfaces.IStashApplication _stashApplication = new StashApplication();
    private Infragistics.Win.Misc.UltraLabel ultraLabel1;
    private System.Windows.Forms.GroupBox groupBox1;
    private Infragistics.Win.Misc.UltraButton _open;
    private Infragistics.Win.Misc.UltraButton _create;
    private Infragistics.Win.Misc.UltraButton _help;
    private Infragistics.Win.Misc.UltraButton _exit;

    /// <summary>
    /// Named mutex held while Run's message loop is active; it is created in PerformSingletonCheck
    /// and released after Application.Run returns.
    /// </summary>
    private static System.Threading.Mutex _singletonMutex = null;
    private static bool _isSingleton = false;

    private System.Windows.Forms.HelpProvider _helpProvider;
    private System.Windows.Forms.OpenFileDialog _openFileDialog;
    private System.Windows.Forms.SaveFileDialog _saveFileDialog;
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;
    private string _startupFile = string.Empty;
    /// <summary>
    /// Set by Run and returned by the Plan property, so Plan stays null until Run has created the
    /// form.
    /// </summary>
    private MainForm _mainForm =null;
    /// <summary>
    /// Private so the static instance created above is the only one.
    /// </summary>
    private StashApplication()
    {
    }
    internal static TorsaTo.Stash.UserInterface.Interfaces.IStashApplication GetStashApplication()
    {
        return _stashApplication;
    }

    void TorsaTo.Stash.UserInterface.Interfaces.IStashApplication.Run(string startupFile)
    {
        _startupFile=startupFile;
        // Returns early, without showing anything, if another copy already holds the mutex for
        // this user and version.
        bool isSingleton = PerformSingletonCheck();
        if (isSingleton == false)
        {
            return;
        }
        TorsaTo.Stash.UserInterface.Interfaces.ILicenseManager licenseManager = LicenseManager.GetLicenseManager();
        // Verify/Complete the license
        licenseManager.VerifyLicense();

        // Both an unlicensed and an evaluation install go through Register; whether startup
        // continues depends only on IsLicensed when it is checked again afterwards.
        if (licenseManager.IsLicensed == false) 
        {
            licenseManager.Register();
        }
        else if (licenseManager.IsEvaluation == true) 
        {
            licenseManager.Register();
        }
        if (licenseManager.IsLicensed == false) 
        {
            return;
        }

        _mainForm = new MainForm();

        // The image is read from a resource embedded in this assembly, so the resource name must
        // match the embedded file's namespace path.
        TorsaTo.Conjecture.Splash.SplashScreen.ShowSplashScreen(_mainForm, System.Drawing.Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("TorsaTo.Stash.UserInterface.Resources.splash.jpg")), 5);

        Infragistics.Win.UltraWinChart.UltraChart chart = new Infragistics.Win.UltraWinChart.UltraChart();

        // start the form

        _mainForm.StartupFile = _startupFile;
        // Blocks until the main form closes; releasing the mutex afterwards lets another copy
        // start.
        Application.Run(_mainForm);

        // No longer using the singleton.
        _singletonMutex.ReleaseMutex();
        

    }
    void TorsaTo.Stash.UserInterface.Interfaces.IStashApplication.OpenPlan(string filename)
    {
        TorsaTo.Stash.Library.FinancialPlan plan=null;
        // If loading throws, a warning is shown and neither recent.txt nor the current plan
        // changes.
        try
        {
            plan = TorsaTo.Stash.Library.FinancialPlan.GetFinancialPlan(filename);
        }
        catch (Exception ex)
        {
            MessageBox.Show("Unable to open plan " + filename + ".\nCheck that the file exists.","Unable to open plan.", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
        }
        // Write the name of plan file to the recent.txt file in the applicaiton data path
        string recent = Stash.LocalDataPath + "recent.txt";
        // CreateText overwrites the file, so recent.txt holds only the most recently opened
        // filename; LocalDataPath is joined without a separator, so it must already end with one.
        StreamWriter writer = File.CreateText(recent);
        writer.WriteLine(filename);
        writer.Flush();
        writer.Close();
        // The plan becomes current only after it has been read and recorded.
        GetStashApplication().Plan.Data.SetFinancialPlan(plan);
    }
    void TorsaTo.Stash.UserInterface.Interfaces.IStashApplication.BrowseOpenPlan()
    {
        OpenFileDialog dialog=new OpenFileDialog();

        dialog.Title="Select a Financial Plan to Open";
        dialog.Filter="Stash Files (*.sfp)|*.sfp||";

        if (dialog.ShowDialog()==DialogResult.OK)
        {
            // Called through the interface because OpenPlan is implemented explicitly.
            GetStashApplication().OpenPlan(dialog.FileName);
        }
    }
    void TorsaTo.Stash.UserInterface.Interfaces.IStashApplication.NewPlan()
    {
        SaveFileDialog dialog=new SaveFileDialog();

        dialog.Title="Select a filename to save your new Plan";
        dialog.Filter="Stash Files (*.sfp)|*.sfp||";

        if (dialog.ShowDialog()==DialogResult.OK)
        {
            // The file is created first, then opened through the same path as any existing plan; a
            // failed create shows a warning and opens nothing.
            try
            {
                TorsaTo.Stash.Library.FinancialPlan.CreateFinancialPlan(dialog.FileName);
            }
            catch(Exception ex)
            {
                MessageBox.Show("A new plan could not be created with the filename specified, please try a different filename or location.","Unable to create a new plan.",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return;
            }
            GetStashApplication().OpenPlan(dialog.FileName);

        }
    }

    void TorsaTo.Stash.UserInterface.Interfaces.IStashApplication.NewSamplePlan()
    {
        SaveFileDialog dialog=new SaveFileDialog();

        dialog.Title="Select a filename to save your new Sample Plan";
        dialog.Filter="Stash Files (*.sfp)|*.sfp||";

        if (dialog.ShowDialog()==DialogResult.OK)
        {
            try
            {
                // Same flow as NewPlan, but the new file is created as a sample plan.
                TorsaTo.Stash.Library.FinancialPlan.CreateSampleFinancialPlan(dialog.FileName);
            }
            catch
            {
                MessageBox.Show("A new plan could not be created with the filename specified, please try a different filename or location.","Unable to create a new plan.",MessageBoxButtons.OK,MessageBoxIcon.Warning);
                return;
            }
            GetStashApplication().OpenPlan(dialog.FileName);

        }
    }
    void TorsaTo.Stash.UserInterface.Interfaces.IStashApplication.Exit()
    {
        // Plan is null before Run has created the main form, so the current plan is cleared only
        // when a form exists.
        if (GetStashApplication().Plan!=null)
        {
            GetStashApplication().Plan.Data.SetFinancialPlan(null);
        }
        Application.Exit();
    }

    TorsaTo.Stash.UserInterface.Interfaces.IPlan TorsaTo.Stash.UserInterface.Interfaces.IStashApplication.Plan
    {
        get{return(_mainForm);}
    }

    void TorsaTo.Stash.UserInterface.Interfaces.IStashApplication.ShowHelp(string path)
    {
        // Needs the main form, since the help file comes from its HelpProvider namespace; path is
        // passed as the help keyword.
        Help.ShowHelp(_mainForm,_mainForm.HelpProvider.HelpNamespace,path);
    }
    void TorsaTo.Stash.UserInterface.Interfaces.IStashApplication.HandleError(Exception exception)
    {
        string text="Sorry, but an error has occured and Stash must return to the home screen.  You can attempt to open your plan again from there.  If this error persists please contact Stash support.\nError details: " + exception.Message;
        MessageBox.Show(text,"Oops! Something has gone wrong!",MessageBoxButtons.OK,MessageBoxIcon.Error);
        // MessageBox.Show is modal, so the plan is closed only after the user dismisses the
        // message.
        GetStashApplication().Plan.Close();

    }
    // Returns the formatted version text
    public string VersionText
    {
        get
        {
            string rawVersion=System.Windows.Forms.Application.ProductVersion;
            string[] versionBits=rawVersion.Split(new char[]{'.'});
            string version=versionBits[0] + "." + versionBits[1];
            if (versionBits[2] != "0")
            {
                version += "." + versionBits[2];
            }
            return(version);
        }
    }
    /// <summary>
    /// Hides any current form, then shows a new one modally holding plan; if anything throws,
    /// whichever form _mainForm then refers to is closed and cleared, and the error is shown.
    /// </summary>
    private void ShowMainForm(TorsaTo.Stash.Library.FinancialPlan plan)
    {
        if (_mainForm!=null)
        {
            _mainForm.Hide();
        }

        try
        {
            _mainForm=new MainForm();
            GetStashApplication().Plan.Data.SetFinancialPlan(plan);
            _mainForm.ShowDialog();
        }
        catch (Exception eX)
        {
            if (_mainForm!=null)
            {
                _mainForm.Close();
                _mainForm=null;
            }
            MessageBox.Show(eX.Message,"An unexpected error has occured and Stash has to close your financial plan.",MessageBoxButtons.OK,MessageBoxIcon.Error);
        }
    }
	/// <summary>
	/// Perform a singleton check - i.e. only one instance of Stash can be working at a time.
	/// </summary>
	/// <returns>A bool indicating whether we are a singleton in the environment.</returns>
	private bool PerformSingletonCheck() 
    {
        // Create A Unique Mutex For The User

        bool initiallyOwned = false;

        // The name joins user name, product name and version, so copies run by other users or
        // other versions use different mutexes and are not blocked.
        _singletonMutex = new System.Threading.Mutex(initiallyOwned, Environment.UserName + "." + System.Windows.Forms.Application.ProductName + "." + System.Windows.Forms.Application.ProductVersion);
        // A zero timeout tests without waiting: true means this thread now owns the mutex.
        _isSingleton = _singletonMutex.WaitOne(0, false);

		return(_isSingleton);
	}

	private void ReleaseSingleton() 
    {
		// Must run on the thread that acquired the mutex in PerformSingletonCheck, since only the
		// owning thread can release it.
		_singletonMutex.ReleaseMutex();
	}

}
}
