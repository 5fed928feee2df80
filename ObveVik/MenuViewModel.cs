/*
 * Exposes two role flags for a menu view, filled at construction from the role checks on
 * App.ModeloBlu.Acceso and announced through property-change notifications so bound controls can
 * update; at most one flag is true at a time.
 */
namespace ObveVik
{
    public class MenuViewModel:ObjetoObservable
    {
        private bool _operador;
        private bool _administrador;
        public bool Operador
        {
            get
            {
                return _operador;
            }
            set
            {
                _operador = value;
                OnPropertyChanged("Operador");
            }
        }
        public bool Administrador
        {
            get
            { 
                return _administrador;
            }
            set
            {
                _administrador= value;
                OnPropertyChanged("Administrador");
            }
        }

        public MenuViewModel()
        {
            GetRol();
        }

        public void GetRol()
        {
            // Operador is checked first, so a user matching both roles gets only the operator
            // flag; with neither role, both flags end up false.
            if (App.ModeloBlu.Acceso.GetRol("Operador"))
            {
                Operador = true;
                Administrador = false;
            }
            else if (App.ModeloBlu.Acceso.GetRol("Administrador"))
            {
                Operador = false;
                Administrador = true;
            }
            else
            {
                Operador = false;
                Administrador = false;
            }
        }

    }
}
