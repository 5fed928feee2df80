// Stand-in for Xamarin.Forms: the UI (main) thread with its SynchronizationContext, as Android's Looper gives it.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Xamarin.Forms
{
    /// <summary>
    /// El hilo principal: una cola de trabajo con su SynchronizationContext. Cuenta los métodos async void en curso
    /// (OperationStarted/OperationCompleted) para saber cuándo la interfaz queda quieta.
    /// </summary>
    public sealed class HiloPrincipal : SynchronizationContext
    {
        static HiloPrincipal _actual;
        readonly Queue<Action> _cola = new Queue<Action>();
        readonly Thread _hilo;
        int _enCurso;
        bool _ejecutando;

        HiloPrincipal(Thread hilo) { _hilo = hilo; }

        internal static bool EsOtroHilo => _actual != null && Thread.CurrentThread != _actual._hilo;

        /// <summary>Arranca el hilo principal; la acción inicial corre en él.</summary>
        public static HiloPrincipal Iniciar(Action inicio)
        {
            HiloPrincipal contexto = null;
            var listo = new ManualResetEventSlim();
            var hilo = new Thread(() =>
            {
                SetSynchronizationContext(contexto);
                listo.Set();
                contexto.Bucle();
            }) { IsBackground = true, Name = "main" };
            contexto = new HiloPrincipal(hilo);
            _actual = contexto;
            hilo.SetApartmentState(ApartmentState.STA);
            hilo.Start();
            listo.Wait();
            contexto.Post(_ => inicio(), null);
            return contexto;
        }

        internal static void Publicar(Action accion)
        {
            if (_actual == null) accion();
            else _actual.Post(_ => accion(), null);
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (_cola) { _cola.Enqueue(() => d(state)); Monitor.PulseAll(_cola); }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == _hilo) { d(state); return; }
            Exception error = null;
            using (var hecho = new ManualResetEventSlim())
            {
                Post(_ => { try { d(state); } catch (Exception ex) { error = ex; } finally { hecho.Set(); } }, null);
                hecho.Wait();
            }
            if (error != null) throw error;
        }

        public override void OperationStarted() => Interlocked.Increment(ref _enCurso);

        public override void OperationCompleted() { Interlocked.Decrement(ref _enCurso); lock (_cola) Monitor.PulseAll(_cola); }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Métodos async void que aún no terminan.</summary>
        public int EnCurso => Volatile.Read(ref _enCurso);

        /// <summary>Nada en cola y nada ejecutándose en el hilo principal.</summary>
        public bool ColaVacia { get { lock (_cola) return _cola.Count == 0 && !_ejecutando; } }


        void Bucle()
        {
            while (true)
            {
                Action trabajo;
                lock (_cola)
                {
                    while (_cola.Count == 0) Monitor.Wait(_cola);
                    trabajo = _cola.Dequeue();
                    _ejecutando = true;
                }
                try { trabajo(); }
                catch (Exception ex) { Console.Error.WriteLine("Excepción en el hilo principal: " + ex); }
                finally { lock (_cola) _ejecutando = false; }
            }
        }
    }
}
