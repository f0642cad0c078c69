/*
 * Checks that state icons, tooltips, procedure-type labels and the count-dependent noun form come
 * from the client module's texts. It also checks that every string property of the module's
 * resource designer class returns a non-blank text.
 */
using System;
using Telvovio.Spi.Client;
using Telvovio.Spi.Interface;
using Xunit;

namespace Telvovio.Spi.Tests
{
	/// <summary>Ikony, popisky a texty stavů, čtené z textů modulu.</summary>
	public class SessionTextsTests
	{
		[Fact]
		public void StateIconsAndLabelsComeFromTheModuleTexts()
		{
			// One call returns an object that holds both the icon path and its tooltip, so the
			// icon and its text are checked together.
			var icon = GSpiClientCommon.GetGIconDefinitionStavVeSpisovne(SpicsulEnum.UlozenoVeSpisovne, false);
			Assert.Equal("Gin/stav_ulozeno", icon.ikona);
			Assert.Equal("Uloženo ve spisovně", icon.tooltip);

			Assert.Equal("Skartační návrh - archivace", GSpiClientCommon.GetLabelTypSkartacnihoRizeni(TypSkartacnihoRizeni.A));
			Assert.Equal("Skartační návrh - výběr - S", GSpiClientCommon.GetLabelTypSkartacnihoRizeni(TypSkartacnihoRizeni.VS));
			Assert.Equal("Vyřazeno ze skartačního řízení", GSpiClientCommon.GetLabelTypSkartacnihoRizeni(TypSkartacnihoRizeni.X));
			// The MS mark is first turned into a procedure type by
			// GetTypSkartacnihoRizeniBySkartZnak, and only then is the label read, so this line
			// checks both steps.
			Assert.Equal("Skartační návrh - mimořádná skartace - S", GSpiClientCommon.GetLabelTypSkartacnihoRizeni(GSpiClientCommon.GetTypSkartacnihoRizeniBySkartZnak("MS")));
			// The wording depends on the count: 3 and 5 are expected to give different noun forms.
			Assert.Equal("výpůjčky", GSpiClientCommon.GetTextikVypucjkyVeSpravnemTvaru(3));
			Assert.Equal("výpůjček", GSpiClientCommon.GetTextikVypucjkyVeSpravnemTvaru(5));
		}

		[Fact]
		public void EveryTextIdOfTheDesignerHasACzechText()
		{
			var manager = new System.Resources.ResourceManager("Telvovio.Spi.Client.Resources", typeof(GSpiClientCommon).Assembly);
			var designer = typeof(GSpiClientCommon).Assembly.GetType("Telvovio.Spi.Client.Resources");
			// The designer's properties are static and non-public, so they are reached through
			// reflection with exactly these binding flags.
			foreach (var property in designer.GetProperties(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
			{
				// Only string properties are checked and all others are skipped. A blank text
				// fails, with the property name as the assertion message.
				if (property.PropertyType == typeof(string))
					Assert.False(string.IsNullOrWhiteSpace((string)property.GetValue(null)), property.Name);
			}
		}
	}
}
