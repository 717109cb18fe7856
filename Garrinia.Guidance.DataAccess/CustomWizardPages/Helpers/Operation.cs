/*
 * Distinguishes adding a new item from editing an existing one.
 */
namespace Garrinia.Guidance.DataAccess.CustomWizardPages.Helpers
{
	public enum Operation
	{
		Add,
		Edit
	}
}
