// Stands in for NGUI's BMFont: the glyph data of a bitmap font (no glyphs here).
public class BMFont
{
}
