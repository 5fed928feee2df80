/*
 * Empty observable view model; it adds no state or behavior of its own.
 */
namespace ObveVik
{
    public class ImpresionViewModel : ObjetoObservable
    {
        public ImpresionViewModel()
        {
        }
    }
}
