using System.Text;
using Xunit;

[FreshGame]
public class CsvImporterTests
{
	// Columns are matched by the ColumnMapping name, whatever their order; unmapped columns and
	// blank lines are ignored, empty cells keep defaults, quoted cells keep their commas, and a
	// row whose cell does not read as its field's type is left out.
	[Fact]
	public void ColumnsByAttributeEmptyAndMalformedRows()
	{
		string csv = "\uFEFFval,unused,key,id\r\n"
			+ "\"Hello, world\",x,greet,ui\r\n"
			+ "\r\n"
			+ ",,empty,ui\n";
		LanguagePackConfig[] rows = CsvImporter.Parser<LanguagePackConfig>(Encoding.UTF8.GetBytes(csv));
		Assert.Equal(2, rows.Length);
		Assert.Equal("Hello, world", rows[0].val);
		Assert.Equal("greet", rows[0].key);
		Assert.Equal("ui", rows[0].id);
		Assert.Null(rows[1].val);

		string money = "id,gid,Price,ReturnYB\n1,g1,5,300\n2,g2,five,10\n3,g3,,20\n";
		Rechargeinfo[] rech = CsvImporter.Parser<Rechargeinfo>(Encoding.UTF8.GetBytes(money));
		Assert.Equal(2, rech.Length);
		Assert.Equal(300, rech[0].ReturnYB);
		Assert.Equal(3, rech[1].id);
		Assert.Equal(0, rech[1].Price);

		Assert.Equal(new string[] { "bad", "word" }, CsvImporter.ParserShieldStrings(Encoding.UTF8.GetBytes("bad\r\n\nword\n")));
	}
}
