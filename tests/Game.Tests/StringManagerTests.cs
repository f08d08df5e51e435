/*
 * Checks that StringManager returns a known key's text from the shipped asset and that T returns
 * an unknown key itself.
 */
using UnityEngine;
using Xunit;

public class StringManagerTests
{
	[Fact]
	public void BaseTextsComeFromTheShippedAssetAndTFallsBackToTheCode()
	{
		if (StringManager.Instance == null)
			new GameObject("StringManager").AddComponent<StringManager>();
		Assert.Equal("Error", StringManager.GetString("System:ERROR"));
		Assert.Equal("No:SUCH_CODE", StringManager.T("No:SUCH_CODE"));
	}
}
