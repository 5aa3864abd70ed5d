/*
 * Click handlers for link buttons. The more-games and developer handlers open a store page with
 * Application.OpenURL and log an analytics design event with value 1, while the others have empty
 * bodies.
 */
using UnityEngine;

public class LinkManager : AlrorioSingleton<LinkManager>
{
    public void ClickedMoreGames()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=soltalix");
        GA.API.Design.NewEvent("Clicked More Games", 1);
    }

    public void Y8DotCom()
    {
    }
    
    public void Preloader()
    {
    }

    public void ClickedLogo()
    {
    }

    public void AndroidPlayStore()
    {
    }

    public void ClickedFaceBook()
    {
    }

    public void ClickedTwitter()
    {
    }

    public void ClickedSoltaLix()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=soltalix");
        GA.API.Design.NewEvent("Clicked SoltaLix", 1);
    }
}
