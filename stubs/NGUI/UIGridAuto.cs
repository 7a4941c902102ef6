// Stands in for UIGridAuto, a UIGrid variant this game adds to NGUI; laid out as a UIGrid.
public class UIGridAuto : UIGrid
{
}
