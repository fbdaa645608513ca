/*
 * Exercises the static helpers (colour ramps, range mapping, grid indices, URL and command-line
 * handling, text and number formatting, XML building, enum parsing, instantiation and the virtual
 * axis) by calling them directly. Each test asserts on return values, or on the text the helpers
 * write to the log. Tests that change Application flags set them before the call they affect.
 */
using System.Xml;
using UnityEngine;
using Xunit;

public class HelperTests : EngineTest {

	[Fact]
	public void ThermalColorsRunFromTheLastEntryAtHeatZeroToTheFirstAtOne() {
		// With the boost on by default, heat 1 gives the first colour of the table and heat 0 the
		// last, and the third call passes false to read the raw midpoint without the boost.
		Assert.Equal(new Color(0.60784316f, 0.7372549f, 1f), ThermalColorSpace.GetTemperature01(1));
		Assert.Equal(new Color(1f, 0.2f, 0f), ThermalColorSpace.GetTemperature01(0));
		Assert.Equal(new Color(0.65882355f, 0.76862746f, 1f), ThermalColorSpace.GetTemperature01(0.5f, false));
		// The inverse ramp at 0 matches the unboosted ramp at 0.25, and at 1 it matches the
		// boosted ramp at 0.
		Assert.Equal(ThermalColorSpace.GetTemperature01(0.25f, false), ThermalColorSpace.GetInverseTemperature01(0));
		Assert.Equal(ThermalColorSpace.GetTemperature01(0), ThermalColorSpace.GetInverseTemperature01(1));
		// The black-and-white ramp puts the same heat value into all three channels.
		Assert.Equal(new Color(0.3f, 0.3f, 0.3f), ThermalColorSpace.GetBW01(0.3f));
	}

	[Fact]
	public void TheBoostPressesTheMiddleDown() {
		// Boosted, heat 0.5 already lands on the heat-0 colour and 0.9 lands on the unboosted 0.36
		// colour, so the lower part of the range is pressed together; an input of 2 gives the same
		// colour as 1.
		Assert.Equal(ThermalColorSpace.GetTemperature01(0), ThermalColorSpace.GetTemperature01(0.5f));
		Assert.Equal(ThermalColorSpace.GetTemperature01(0.36f, false), ThermalColorSpace.GetTemperature01(0.9f));
		Assert.Equal(ThermalColorSpace.GetTemperature01(1), ThermalColorSpace.GetTemperature01(2));
	}

	[Fact]
	public void RangeTransformMapsLinearlyAndClamps() {
		// The range 0..10 maps 5 to 0.5 and clamps 15 to 1, and From undoes To to five decimal
		// places.
		var range = new RangeTransform(0, 10);
		Assert.Equal(0.5f, range.To(5));
		Assert.Equal(1f, range.To(15));
		Assert.Equal(7f, range.From(range.To(7)), 5);
		// The static form maps 15 from 10..20 into -2..-6: halfway in gives halfway out, -4, so a
		// descending target range works.
		Assert.Equal(-4f, RangeTransform.To(15, 10, 20, -2, -6));
	}

	[Fact]
	public void TwoDimIndexHasValueEqualityAndArithmetic() {
		// Up plus Right gives (1,1). Equality holds through ==, Equals(object) and equal hash
		// codes, and Equals(null) returns false.
		var corner = TwoDimIndex.Up + TwoDimIndex.Right;
		Assert.True(corner == new TwoDimIndex(1, 1));
		Assert.True(corner.Equals((object) new TwoDimIndex(1, 1)));
		Assert.False(corner.Equals(null));
		Assert.Equal(new TwoDimIndex(1, 1).GetHashCode(), corner.GetHashCode());
		Assert.Equal("[1, 1]", corner.ToString());
		// (1,1)*3 is (3,3), and the expected (4,3) means subtracting Down adds 1 to the first
		// component and leaves the second alone.
		Assert.True(corner * 3 - TwoDimIndex.Down != TwoDimIndex.Left);
		Assert.Equal(new TwoDimIndex(4, 3), corner * 3 - TwoDimIndex.Down);
	}

	[Fact]
	public void GotoGlobalUrlAddsTheSchemeAndUsesWindowOpenInTheWebPlayer() {
		Utils.GotoGlobalUrl("example.org");
		Utils.GotoGlobalUrl("ftp://example.org");
		Application.isWebPlayer = true;
		Utils.GotoGlobalUrl("example.org", "_self");
		Utils.GotoUrl("http://a.org/?q=');alert(1)//");
		Assert.Contains("Application.OpenURL: http://example.org\n", Log);
		Assert.Contains("Application.OpenURL: ftp://example.org\n", Log);
		Assert.Contains("Application.ExternalCall: window.open(\"http://example.org\", \"_self\")", Log);
		Assert.Contains("Application.ExternalCall: window.open(\"http://a.org/?q=\\u0027);alert(1)//\", \"_blank\")", Log);
	}

	[Fact]
	public void CommandlineArgsComeFromTheEditorStringOrTheWebPlayersQuery() {
		Application.isEditor = true;
		// In the editor form, keys are lowercased with leading dashes dropped and a token without
		// '=' is skipped; for a=b=c only the text between the first and second '=' is kept.
		var args = Utils.GetCommandlineArgs("--Level=3 plain a=b=c");
		Assert.Equal("3", args["level"]);
		Assert.Equal("b", args["a"]);
		Assert.Equal(2, args.Count);

		Application.isEditor = false;
		Application.isWebPlayer = true;
		// In the web-player form, pairs come from the query after '?', split on '&', and a comma
		// cuts the value short, so mode reads hard.
		Application.srcValue = "http://host/game.unity3d?Level=4&mode=hard,bad";
		args = Utils.GetCommandlineArgs();
		Assert.Equal(("4", "hard", 2), (args["level"], args["mode"], args.Count));
	}

	[Fact]
	public void TextHelpersFormatAsTheirCommentsSay() {
		// A camelCase name is split and lowercased, an all-caps run is left as it is, and null
		// becomes the text [null].
		Assert.Equal("player health", Utils.ToSentenceCase("playerHealth"));
		Assert.Equal("HTTPServer", Utils.ToSentenceCase("HTTPServer"));
		Assert.Equal("[null]", Utils.ToSentenceCase(null));
		// Floats keep three decimals. 3723.5 s is 1 h 2 m 3.5 s; 90000 s is 25 h, yet it prints
		// 01h, so hours wrap at 24.
		Assert.Equal("1.235", Utils.CompactString(1.23456f));
		Assert.Equal("01h:02m:03s:500ms", Utils.SecondsToTime(3723.5f));
		Assert.Equal("01h:00m:00s:000ms", Utils.SecondsToTime(90000));
		// TypeName<T> names the type even for a null argument, while the object overload returns
		// null for null.
		Assert.Equal("View", Utils.TypeName<View>(null));
		Assert.Equal("String", Utils.TypeName((object) "text"));
		Assert.Null(Utils.TypeName((object) null));
		Assert.Equal("TextHelpersFormatAsTheirCommentsSay", Utils.ActionName(TextHelpersFormatAsTheirCommentsSay));
	}

	[Fact]
	public void NumberHelpersWrapLerpAndCompare() {
		// The expectations fit a wrap of width 10 in which the upper bound itself stays: 9+3=12
		// becomes 2, 7+3=10 stays 10, and 1-3=-2 becomes 8.
		Assert.Equal(2, Utils.Wrap(9, 3, 0, 10));
		Assert.Equal(10, Utils.Wrap(7, 3, 0, 10));
		Assert.Equal(8, Utils.Wrap(1, -3, 0, 10));
		// OuterLerp extrapolates past 0..1: from 0 to 10 at 1.5 it gives 15, and the vector form
		// at -0.5 steps back half the difference, to (-5,0,10).
		Assert.Equal(15f, Utils.OuterLerp(0, 10, 1.5f));
		Assert.Equal(new Vector3(-5, 0, 10), Utils.OuterLerp(Vector3.zero, new Vector3(10, 0, -20), -0.5f));
		// inside counts the lower bound as inside and the upper bound as outside.
		Assert.True(Utils.inside(5, 0, 10));
		Assert.False(Utils.inside(10, 0, 10));
	}

	[Fact]
	public void AddXmlElementAddsTheElementWithTextAndClass() {
		var doc = new XmlDocument();
		var root = doc.AppendChild(doc.CreateElement("root"));
		// With no text the element is written empty, and a fourth argument becomes its class
		// attribute.
		Utils.AddXmlElement(doc, root, "name", "ada");
		Utils.AddXmlElement(doc, root, "empty");
		Utils.AddXmlElement(doc, root, "score", "10", "high");
		Assert.Equal("<root><name>ada</name><empty /><score class=\"high\">10</score></root>", doc.OuterXml);
	}

	[Fact]
	public void ParseEnumIgnoresCaseAndLogsAnUnknownName() {
		// Matching ignores case; an unknown name logs an error and gives Whatever.
		Assert.Equal(ScreenWatchdog.FullscreenMode.Window, Utils.ParseEnum<ScreenWatchdog.FullscreenMode>("wINDOW"));
		Assert.Equal(ScreenWatchdog.FullscreenMode.Whatever, Utils.ParseEnum<ScreenWatchdog.FullscreenMode>("Huge"));
		Assert.Contains("Error: Huge is not a member of the ScreenWatchdog+FullscreenMode enumeration!", Log);
	}

	[Fact]
	public void InstantiateCopiesTheObjectWithItsComponentsToThePosition() {
		// Instantiate takes either a component or a GameObject. The copy gets the (Clone) suffix,
		// keeps its field values and is placed at the given position.
		var original = new GameObject("Label").AddComponent<VersionNumber>();
		original.version = "v1";
		var copy = (VersionNumber) Utils.Instantiate(original, new Vector3(1, 2, 3));
		Assert.NotSame(original, copy);
		Assert.Equal(("Label(Clone)", "v1"), (copy.name, copy.version));
		Near(new Vector3(1, 2, 3), copy.transform.position);

		var copied = (GameObject) Utils.Instantiate(original.gameObject, Vector3.zero);
		Assert.Equal("v1", copied.GetComponent<VersionNumber>().version);
	}

	[Fact]
	public void VirtualAxisClampsPressesOrReadsTheRealAxis() {
		// Press clamps its input to -1..1. Once realAxis names an input axis, Value reads that
		// axis and ignores the pressed value.
		var axis = new VirtualAxis();
		axis.Press(3);
		Assert.Equal(1, axis.Value);
		axis.Press(-3);
		Assert.Equal(-1, axis.Value);

		axis.realAxis = "Mouse X";
		Host.Axis("Mouse X", 0.7f);
		axis.Press(0.2f);
		Assert.Equal(0.7f, axis.Value);
	}
}
