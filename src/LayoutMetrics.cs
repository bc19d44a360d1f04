/*
 * Holds the size settings for a layout as fixed base values plus working values that are derived
 * from them. ApplyScale multiplies each base value by a scale, cuts it to a whole number and
 * raises it to at least 1, while ConvertToInches divides the base values by 2.54 and keeps the
 * fractions. Both methods write the same twelve working fields, so whichever runs last decides
 * their values. MeasureFontHeight is separate and reads only the font it is given.
 */
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;

class LayoutMetrics
{
	public LayoutMetrics()
	{
	}

	/// <summary>
	/// The working values start at 0 and get real values only when ApplyScale or ConvertToInches
	/// runs.
	/// </summary>
	public float TopMargin = default;
	public float LeftMargin = default;
	public float XDimension = default;
	public float Height = default;
	public float CaptionTopSpace = default;
	public float CaptionBottomSpace = default;
	public float Width = default;
	public float Spacing = default;
	public float Gap = default;
	public float CellWidth = default;
	public float CellHeight = default;
	public float BorderWidth = default;
	/// <summary>
	/// Base values are the inputs that both methods read, and neither method changes them.
	/// </summary>
	public float BaseCellWidth = 0.3226f;
	public float BaseCellHeight = 0.127f;
	public float BaseBorderWidth = 0.066f;
	public float BaseLeftMargin = 0.2f;
	public float BaseTopMargin = 0.2f;
	public float BaseHeight = 0.1f;
	public float BaseWidth = 1f;
	/// <summary>
	/// Only ConvertToInches reads DefaultXDimension; ApplyScale reads BaseXDimension instead.
	/// </summary>
	public float DefaultXDimension = 0.03f;
	public float BaseXDimension = 0.06f;
	public float XDimensionMils = 0.06f / 0.00254f;
	/// <summary>
	/// Spacing is XDimension times this factor in both methods.
	/// </summary>
	public float Multiplier = 2f;
	public float BaseGap = 0.5f;
	public float BaseCaptionTopSpace = 0.1f;
	public float BaseCaptionBottomSpace = 0.1f;

	internal void ApplyScale(float scale)
	{
		//Convert all measurements based on the customer input for unit of measurement
		this.Height = (int)(this.BaseHeight * scale);
		if (this.Height < 1f)
		{
			this.Height = 1f;
		}
		this.Width = (int)(this.BaseWidth * scale);
		if (this.Width < 1f)
		{
			this.Width = 1f;
		}
		this.XDimension = (int)(this.BaseXDimension * scale);
		if (this.XDimension < 1f)
		{
			this.XDimension = 1f;
		}
		// Spacing is not clamped, but it follows XDimension's clamp, so with Multiplier 2 it is at
		// least 2. Keep it after that clamp.
		this.Spacing = (int)(this.XDimension * this.Multiplier);
		this.TopMargin = (int)(this.BaseTopMargin * scale);
		if (this.TopMargin < 1f)
		{
			this.TopMargin = 1f;
		}
		this.LeftMargin = (int)(this.BaseLeftMargin * scale);
		if (this.LeftMargin < 1f)
		{
			this.LeftMargin = 1f;
		}
		this.CellWidth = (int)(this.BaseCellWidth * scale);
		if (this.CellWidth < 1f)
		{
			this.CellWidth = 1f;
		}
		this.CellHeight = (int)(this.BaseCellHeight * scale);
		if (this.CellHeight < 1f)
		{
			this.CellHeight = 1f;
		}
		this.BorderWidth = (int)(this.BaseBorderWidth * scale);
		if (this.BorderWidth < 1f)
		{
			this.BorderWidth = 1f;
		}
		this.Gap = (int)(this.BaseGap * scale);
		if (this.Gap < 1f)
		{
			this.Gap = 1f;
		}
		this.CaptionTopSpace = (int)(this.BaseCaptionTopSpace * scale);
		if (this.CaptionTopSpace < 1f)
		{
			this.CaptionTopSpace = 1f;
		}
		this.CaptionBottomSpace = (int)(this.BaseCaptionBottomSpace * scale);
		if (this.CaptionBottomSpace < 1f)
		{
			this.CaptionBottomSpace = 1f;
		}
	}

	internal void ConvertToInches()
	{
		// Nothing here is cut to a whole number or clamped, so BaseWidth 1 becomes about 0.3937.
		this.Width = this.BaseWidth / 2.54f;
		// This uses DefaultXDimension rather than BaseXDimension, and Spacing must follow it.
		this.XDimension = this.DefaultXDimension / 2.54f;
		this.Spacing = this.XDimension * this.Multiplier;
		this.TopMargin = this.BaseTopMargin / 2.54f;
		this.LeftMargin = this.BaseLeftMargin / 2.54f;
		this.CellWidth = this.BaseCellWidth / 2.54f;
		this.CellHeight = this.BaseCellHeight / 2.54f;
		this.BorderWidth = this.BaseBorderWidth / 2.54f;
		this.Gap = this.BaseGap / 2.54f;
		this.Height = this.BaseHeight / 2.54f;
		this.CaptionTopSpace = this.BaseCaptionTopSpace / 2.54f;
		this.CaptionBottomSpace = this.BaseCaptionBottomSpace / 2.54f;
	}

	internal int MeasureFontHeight(Font font)
	{
		int descent = font.FontFamily.GetCellDescent(FontStyle.Regular);
		// The result is the font's cell descent scaled to font.Size, in the font's own unit, with
		// the fraction cut off. For example, size 12, descent 434 and em height 2048 give 2.54,
		// which becomes 2.
		return (int)(font.Size * descent / font.FontFamily.GetEmHeight(FontStyle.Regular));
	}
}
