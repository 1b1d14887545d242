/*
 * Update and Render have empty bodies, so calling either on a CLoadingDataDisplayMod instance has
 * no effect.
 */
namespace NewMiniBatteryExplorer.Controls.Views
{
    public class CLoadingDataDisplayMod
    {
        //*******************************************************************
        public void Update()
        {
        }

        //*******************************************************************
        public void Render()
        {
        }
    }
}
