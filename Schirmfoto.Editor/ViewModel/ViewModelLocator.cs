/*
 * Registers MainViewmodel with the SimpleIoc container and makes that container the
 * CommonServiceLocator provider, so the Main property can resolve the view model through
 * ServiceLocator. By default SimpleIoc hands back the same instance on every resolve.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using CommonServiceLocator;

namespace Schirmfoto.ViewModel
{
    public class ViewModelLocator
    {
        public ViewModelLocator()
        {
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            SimpleIoc.Default.Register<MainViewmodel>();
        }

        public MainViewmodel Main
        {
            get
            {
                return ServiceLocator.Current.GetInstance<MainViewmodel>();
            }
        }

        public static void Cleanup()
        {
        }
    }
}
