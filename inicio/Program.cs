using System;
using System.Linq;
using Android.App;
using Xamarin.Forms.Platform.Android;

namespace ObveVik.Inicio
{
    /// <summary>
    /// El arranque de Android: crea la actividad marcada MainLauncher, llama OnCreate en el hilo principal
    /// y entrega el teclado a la pantalla (un comando por línea).
    /// </summary>
    static class Program
    {
        static void Main()
        {
            var tipo = typeof(ObveVik.Droid.MainActivity).Assembly.GetTypes()
                .First(t => t.GetCustomAttributes(typeof(ActivityAttribute), false).Cast<ActivityAttribute>().Any(a => a.MainLauncher));
            var pantalla = Pantalla.Iniciar(() => Instrumentation.CallActivityOnCreate((Activity)Activator.CreateInstance(tipo), null));
            Console.Write(pantalla.Mostrar());
            Console.WriteLine("> ");
            string linea;
            while (!pantalla.Terminada && (linea = Console.ReadLine()) != null)
            {
                Console.Write(pantalla.Ejecutar(linea));
                Console.WriteLine("> ");
            }
        }
    }
}
