/*
 * Checks the string extension helpers and Crypt's array joiners against fixed inputs, with no
 * scene. The assembly attribute turns off parallel runs for every test class in the assembly,
 * since the other classes share static instances and Engine.Reset.
 */
using System;
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The helpers that callers use.
public class HelperTests
{
	enum Shade { Light, Dark }

	[Fact]
	public void StringConversionsFallBackToTheirDefaults()
	{
		Assert.Equal(42, "42".ToInt32());
		Assert.Equal(7, "x".ToInt32(7));
		Assert.Equal(3.5f, "3.5".ToFloat());
		Assert.True("true".ToBool());
		Assert.True("maybe".ToBool(true));
		Assert.Equal(DateTime.MinValue, "not a date".ToDateTime());
		Assert.Equal(Shade.Dark, "Dark".ToEnum<Shade>());
		// An unknown name yields an empty string.
		Assert.Equal(string.Empty, "Blue".ToEnum(typeof(Shade)));
		// Ranges expand and duplicates drop: "1,2,5-7,2" gives 1, 2, 5, 6, 7.
		Assert.Equal(new List<int> { 1, 2, 5, 6, 7 }, "1,2,5-7,2".ToIntList());
		// With a custom separator, a part that does not parse takes the default 0 in its place.
		Assert.Equal(new List<int> { 1, 0, 3 }, "1;x;3".ToIntList(new[] { ";" }, 0));
	}

	[Fact]
	public void StringEncodingsRoundTrip()
	{
		Assert.Equal("かな", "かな".Base64Encode().Base64Decode());
		Assert.Equal("E3-81-8B", "か".UTF8Encode());
		Assert.Equal("か", "E3-81-8B".UTF8Decode());
		// Text that is not hex pairs decodes to an empty string, while TryUTF8Decode returns the
		// fallback given.
		Assert.Equal(string.Empty, "zz-zz".UTF8Decode());
		Assert.Equal("fallback", "zz".TryUTF8Decode("fallback"));
		Assert.Equal("900150983cd24fb0d6963f7d28e17f72", "abc".MD5());
		// Placeholders may repeat: {0}{1}{0}{1} with "a" and 1 gives "a1a1".
		Assert.Equal("a1a1", "{0}{1}{0}{1}".Interpolate("a", 1));
		Assert.Equal("a_b_c", "a-b+c".ReplaceAny(new[] { "-", "+" }, "_"));
		Assert.True("hello".ContainsAny(new[] { "x", "ll" }));
	}

	[Fact]
	public void CryptJoinsArrays()
	{
		Assert.Equal("1,2,3", Crypt.ArrayToCSVint(new[] { 1, 2, 3 }));
		Assert.Equal("a,b", Crypt.ArrayToCSVstring(new[] { "a", "b" }));
		// Two-dimensional arrays join a row's items with commas and rows with semicolons.
		Assert.Equal("1,2;3,4", Crypt.ArrayToCSVint2(new[,] { { 1, 2 }, { 3, 4 } }));
		Assert.Equal("a,b;c,d", Crypt.ArrayToCSVstring2(new[,] { { "a", "b" }, { "c", "d" } }));
	}
}
