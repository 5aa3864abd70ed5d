using UnityEngine;

/// <summary>
/// No behaviour of its own beyond the GuiALRORIO base.
/// </summary>
public class PTitle : GuiALRORIO<PTitle> {}
