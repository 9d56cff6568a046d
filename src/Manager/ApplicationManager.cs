/*
 * Reloads the active scene by its build index or quits the player; Application.Quit has no effect
 * inside the editor.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using ZENNOVEX.Tools;

namespace ZENNOVEX.Manager
{
    public class ApplicationManager : Singleton<ApplicationManager>
    {
        #region Public Methods

        public void ReloadScene()
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        public void Quit()
        {
            Application.Quit();
        }

        #endregion
    }
}
