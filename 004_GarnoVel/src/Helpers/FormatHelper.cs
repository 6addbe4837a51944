/*
 * Trims a ZIP code and keeps its first five characters, so "12345-6789" becomes "12345". Blank
 * input, or input that throws, is returned unchanged.
 */
using System;
using Core.Logging;

namespace GarnoVel.Helpers
{
	public class FormatHelper
	{
		public static string FormatZipCode(string zipCode)
		{
			try
			{
				string formattedZip = zipCode;
				if (!string.IsNullOrWhiteSpace(formattedZip))
				{
					formattedZip = formattedZip.Trim();
					if (formattedZip.Length > 5)
					{
						formattedZip = formattedZip.Remove(5);
					}
				}
				return formattedZip;
			}
			catch (Exception ex)
			{
				Logger.LogException(ex);
				return zipCode;
			}
		}
	}
}
