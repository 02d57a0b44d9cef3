/*
 * Base for the action classes. It keeps the ControllerManager given to the constructor, exposed
 * internally so subclasses can reach the forms and document model. It also carries a settable
 * ActionsHAL reference and a library check.
 */
using Pridevex.Framework;
using Pridevex.ZWave;
using Pridevex.ZWave.Devices;
using Pridevex.ZWave.Enums;
using Pridevex.ZWave.InstallerTool.Controllers;
using Pridevex.ZWave.InstallerTool.Models;
using Pridevex.ZWave.InstallerTool.UI;
using Pridevex.ZWave.ZWaveHAL.Actions;

namespace Pridevex.ZWave.InstallerTool.Classes {
  public class BaseAction {
    #region Members

    private Pridevex.ZWave.InstallerTool.Controllers.ControllerManager mControllerManager;
    private ActionsHAL mActionsHAL;

    #endregion

    #region Properties

    internal Pridevex.ZWave.InstallerTool.Controllers.ControllerManager ControllerManager {
      get { return mControllerManager; }
    }

    #endregion

    #region Constructor

    public BaseAction(ControllerManager controllerManager) {
      mControllerManager = controllerManager;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Returns true only for Libraries.InstallerLib. Every other library value gives false.
    /// </summary>
    public bool IsControllerLibrary(Pridevex.ZWave.Enums.Libraries library) {
      return library == Libraries.InstallerLib;
    }

    /// <summary>
    /// The constructor does not set this, so it stays null until a caller assigns it.
    /// </summary>
    public ActionsHAL ActionsHAL {
      get { return mActionsHAL; }
      set { mActionsHAL = value; }
    }

    #endregion
  }
}
