using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Pridevex.ZWave.InstallerTool.Controls.Drawing {
  /// <summary>
  /// Implements the base of TopologyMap graphical object funcationality.
  /// For geometrical objects (shapes) this base class offers properties
  /// to manipulate line color, fill color, position and size.
  /// </summary>
  public class TopologyMapShape {
    #region Members

    private Color mBackColor = Color.White;
    private Point mLocation = new Point(0, 0);
    /// <summary>
    /// Bounds and Location are stored separately; setting one never updates the other.
    /// </summary>
    private Rectangle mBounds = Rectangle.Empty;
    private Pen mDefaultPen = new Pen(Color.Black);
    private string mLabel = String.Empty;
    private TopologyMapCanvas mSite = null;
    /// <summary>
    /// Every shape creates its own Pen and Font. Assigning one object to several shapes through the
    /// setters makes later changes to it visible in all of them.
    /// </summary>
    private Font mDefaultFont = new Font("Microsoft Sans Serif", 8.5F, FontStyle.Regular, GraphicsUnit.Point, 204);

    #endregion

    #region Properties

    public Font DefaultFont {
      get { return mDefaultFont; }
      set { mDefaultFont = value; }
    }
    
    public string Label {
      get { return mLabel; }
      set { mLabel = value; }
    }

    public Pen DefaultPen {
      get { return mDefaultPen; }
      set { mDefaultPen = value; }
    }

    /// <summary>
    /// Null until a canvas assigns itself.
    /// </summary>
    public TopologyMapCanvas Site {
      get { return mSite; }
      set { mSite = value; }
    }

    public Rectangle Bounds {
      get { return mBounds; }
      set { mBounds = value; }
    }

    public Point Location {
      get { return mLocation; }
      set { mLocation = value; }
    }

    public Color BackColor {
      get { return mBackColor; }
      set { mBackColor = value; }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Paints shape
    /// </summary>
    /// <param name="graphics">Graphics to paint on</param>
    virtual public void Paint(Graphics graphics) 
    {
    }

    #endregion
  }
}
