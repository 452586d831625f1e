using UnityEngine;

namespace Ultimate
{
    /// <summary>
    /// One link of LinkScriptable, by index: 0 the game's store page (Rate), 1 more games.
    /// </summary>
    public class LinkGame
    {
        LinkItem item;

        public LinkGame(int index)
        {
            item = LinkScriptable.Init.LinkList[index];
        }

        public void OpenLink()
        {
            Application.OpenURL(item.Link);
        }
    }
}
