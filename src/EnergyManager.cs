/// <summary>
/// Static event hub of the energy dialogs. Each On method calls its subscribers only when there are
/// some.
/// </summary>
public class EnergyManager
{
    public delegate void OpenAddEnergyGroupHandler();
    public static event OpenAddEnergyGroupHandler _openAddEnergyGroup;
    public delegate void OpenEnergyGroupHandler(bool isOpen);
    public static event OpenEnergyGroupHandler _openEnergyGroup;
    /// <summary>
    /// Every open or close reaches _openEnergyGroup; only an open shows the add-energy dialog
    /// (AddEnergyGroup reports its own closing with false).
    /// </summary>
    public static void OnOpenAddEnergyGroup(bool isOpen)
    {
        if (_openEnergyGroup != null)
        {
            _openEnergyGroup(isOpen);
        }
        if (isOpen && _openAddEnergyGroup != null)
        {
            _openAddEnergyGroup();
        }
    }

    public delegate void CloseAddEnergyGroupHandler();
    public static event CloseAddEnergyGroupHandler _closeAddEnergyGroup;
    public static void OnCloseAddEnergyGroup()
    {
        if (_closeAddEnergyGroup != null)
        {
            _closeAddEnergyGroup();
        }
    }
}
