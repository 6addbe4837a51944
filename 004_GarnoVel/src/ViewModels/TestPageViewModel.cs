/*
 * Empty view model deriving from CoreViewModel, with no members of its own.
 */
using Core;
using GarnoVel;
using GarnoVel.Models;
using Core.Logging;

namespace ViewModels
{
	public class TestPageViewModel : CoreViewModel
	{
		public TestPageViewModel ()
		{
		}
	}
}
