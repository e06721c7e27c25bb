/*
 * License state, plus the calls that check the license or run registration.
 */
namespace TorsaTo.Stash.UserInterface.Interfaces
{
	internal interface ILicenseManager
	{
	void VerifyLicense();
	void Register();
	bool IsLicensed {get;}
	bool IsEvaluation {get;}
	int EvaluationDaysLeft {get;}
	}
}
