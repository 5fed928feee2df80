using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;

namespace ObveVik
{
	/// <summary>
	/// El modelo de paquetes administra todas las operaciones del formulario
	/// de envies u ordenes de recogida.
	/// </summary>
	public class ModeloPaquetes
	{
		/// <summary>
		/// Colección de paquetes capturados
		/// </summary>
		public ObservableCollection<Paquetes> PaquetesRecogidos;

		/// <summary>
		/// Kilogramos de volumen Total de los pesos calculados
		/// </summary>
		public decimal KilosVolumenTotal { get; set; }
		
		/// <summary>
		/// peso Bruto de los paquetes calculado
		/// </summary>
		public decimal PesoTotal { get; set; }


		/// <summary>
		/// Valor declarado sumado de los paquetes
		/// </summary>
		public int ValorDeclaradoTotal { get; set; }
		
		/// <summary>
		/// Cantidad de paquetes almacenados de la referencia que dice contener.
		/// </summary>
		public int CantidadTotal { get; set; }

		/// <summary>
		/// Este metodo Agrega el paquete capturado
		/// </summary>
		/// <param name="pac">objeto tipo paquetes a agregar</param>
		/// <param name="cantidad">cantidad de paquetes a agregar</param>
		/// <returns>Respuesta con el resultado de este metodo</returns>
		public Respuesta AgregarPaquetes(Paquetes pac, int cantidad)
		{
			Respuesta res = new Respuesta
			{
				Codigo = -1,
				Mensaje = "",
				Error = "Ejecución de método AgregarPaquetes con errores."
			};
			try
			{
				// This is a snapshot of the previous list, used to roll back if the new totals are
				// rejected. ToList copies only references, so the package objects themselves are
				// shared with the live collection.
				List<Paquetes> paquetesAnteriores = new List<Paquetes>();
				if (PaquetesRecogidos != null)
				{
					paquetesAnteriores = PaquetesRecogidos.ToList();
				}

				string diceContener = pac.DiceContener;
				// Any exception from here on returns res with code -1 and its default error. The
				// collection is changed only inside the loop below.
				int valorDeclarado = pac.ValorDeclarado.Value;
				decimal peso = pac.Peso.Value;
				int alto = pac.Alto.Value;
				int ancho = pac.Ancho.Value;
				int largo = pac.Largo.Value;
				decimal kilosVolumen = pac.KilosVolumen.Value;
				// A package needs either a weight or a kg by volume; zero in both is rejected
				// before anything is added.
				if (peso > 0 || kilosVolumen > 0)
				{
					decimal kilosxVol = cantidad * kilosVolumen;
					decimal kilos = cantidad * peso;
					// The 80000 limit applies only to this batch (quantity times per-package
					// value). The whole guide is limited later, to 20.000 in CalcularTotales. For
					// example, 3 packages of 12 kg by volume give 36.
					if (kilosxVol < 80000 && kilos < 80000)
					{
						for (int i = 0; i < cantidad; i++)
						{
							// This call refreshes _numPaqueteActual before the new package exists.
							// The id used in the initializer is computed again from the same
							// count.
							GenerarIdPaquete();
							if (PaquetesRecogidos == null)
							{
								PaquetesRecogidos = new ObservableCollection<Paquetes>();
							}
							// When SmallBox is 1, a package is added only while the collection is
							// empty. At most one package is kept, whatever the quantity, and later
							// calls add nothing.
							if (App.ModeloBlu.LosClientes.ClienteSeleccionado.SmallBox != 1)
							{
								//alimentar objeto interno.
								Paquetes nuevoObjeto = new Paquetes
								{
									IdPaquete = GenerarIdPaquete(),
									Peso = peso,
									Alto = alto,
									Largo = largo,
									Ancho = ancho,
									ValorDeclarado = valorDeclarado,
									DiceContener = diceContener,
									KilosVolumen = kilosVolumen

								};

								PaquetesRecogidos.Add(nuevoObjeto);
							}
							else if(PaquetesRecogidos.Count == 0)
							{

								//alimenta objeto interno.
								Paquetes nuevoObjeto = new Paquetes
								{
									IdPaquete = GenerarIdPaquete(),
									Peso = peso,
									Alto = alto,
									Largo = largo,
									Ancho = ancho,
									ValorDeclarado = valorDeclarado,
									DiceContener = diceContener,
									KilosVolumen = kilosVolumen

								};
								PaquetesRecogidos.Add(nuevoObjeto);
							}
						}

						Respuesta resultado = CalcularTotales();

						if (resultado.Codigo == 1)
						{
							res.Codigo = 1;
						}
						else
						{
							// Rollback replaces the collection with the snapshot, or with an empty
							// one, which drops every package added in this call.
							if (paquetesAnteriores.Count > 0)
							{
								PaquetesRecogidos = new
									ObservableCollection<Paquetes>(paquetesAnteriores);
							}
							else
							{
								PaquetesRecogidos = new ObservableCollection<Paquetes>();
							}
							// Totals are recomputed from the restored list so the totals and the
							// Liquidador match it again. The original error is kept in res.
							CalcularTotales();
							res.Codigo = -1;
							res.Error = resultado.Error;
						}
					}
					else
					{
						res.Codigo = -1;
						res.Error = "Revise los paquetes ingresados porque el peso calculado es muy elevado.";
					}
				}
				else
				{
					res.Codigo = -1;
					res.Error = "Falta ingresar el peso o calcular los Kg por volumen.";

				}
			}
			catch (FormatException ec)
			{
				Debug.WriteLine("Error>  AgregarPaquetes() " + ec.Message);
			}
			catch (ArgumentNullException ec)
			{
				Debug.WriteLine("Error>  AgregarPaquetes() " + ec.Message);
			}
			catch (ArgumentException ec)
			{
				Debug.WriteLine("Error>  AgregarPaquetes() " + ec.Message);
			}
			catch (Exception ec)
			{
				Debug.WriteLine("Error>  AgregarPaquetes() " + ec.Message);
			}
			return res;
		}

		/// <summary>
		/// Mediante este método invocado desde Envios y Ordenes de recogida limpia la variable de estado sin 
		/// alterar los controles en pantalla.
		/// </summary>
		internal void LimpiarPaquetes()
		{
			// Only the collection is replaced; the totals and the text fields keep their values.
			PaquetesRecogidos = new ObservableCollection<Paquetes>();
		}

		/// <summary>
		/// Metodo usado por la capa vista para eliminar el paquete seleccionado mediante un gesto
		/// del usuario
		/// </summary>
		/// <param name="paquete">paquete seleccionado a borrar</param>
		/// <returns>Resultado de la ejecución del método</returns>
		public Respuesta EliminarPaquete(Paquetes paquete)
		{
			Respuesta res = new Respuesta
			{
				Codigo = -1,
				Mensaje = "",
				Error = "Ejecución de método EliminarPaquete con errores."
			};
			try
			{
				//eliminar paquete elegido	
				PaquetesRecogidos.Remove(paquete);

				//revisar y corregir enumeracion
				for (int i = 0; i < PaquetesRecogidos.Count; i++)
				{
					// Ids are renumbered 1..n after a removal so that the count-plus-one id stays
					// unique.
					PaquetesRecogidos[i].IdPaquete = (i + 1).ToString(CultureInfo.InvariantCulture);

				}
				//refrescar coleccion
				PaquetesRecogidos = new
					ObservableCollection<Paquetes>(PaquetesRecogidos);
				
				Respuesta resTotal = CalcularTotales();
				if (resTotal.Codigo == 1)
				{
					res.Codigo = 1;
				}
				else
				{
					res.Codigo = -1;
					res.Error = resTotal.Error;
				}
			}
			catch (ArgumentNullException ec)
			{
				Debug.WriteLine("Error>  EliminarPaquete() " + ec.Message);
			}
			catch (ArgumentException ec)
			{
				Debug.WriteLine("Error>  EliminarPaquete() " + ec.Message);
			}
			catch (Exception ec)
			{
				Debug.WriteLine("Error>  EliminarPAquete() " + ec.Message);
			}
			return res;
		}

		/// <summary>
		/// Borra todo llegando la colección a no elementos
		/// </summary>
		/// <param name="argumentos">n/a</param>
		/// <returns>Respuesta que informa el resultado de la ejecución del métoodo</returns>
		public Respuesta BorrarTodo(Object[] argumentos)
		{
			Respuesta res = new Respuesta
			{
				Codigo = -1,
				Mensaje = "",
				Error = "Ejecución de método Borrar Todo con errores."
			};
			try
			{
				// Clear keeps the same instance. With no collection, CalcularTotales leaves the
				// totals untouched.
				if (PaquetesRecogidos != null) PaquetesRecogidos.Clear();
				Respuesta resultado = CalcularTotales();
				if (resultado.Codigo == 1)
				{
					res.Codigo = 1;
				}
				else
				{
					res.Codigo = -1;
					res.Error = resultado.Error;
				}
			}
			catch (ArgumentNullException ec)
			{
				Debug.WriteLine("Error>  BorrarTodo() " + ec.Message);
			}
			catch (ArgumentException ec)
			{
				Debug.WriteLine("Error>  BorrarTodo() " + ec.Message);
			}
			catch (Exception ec)
			{
				Debug.WriteLine("Error>  BorrarTodo() " + ec.Message);
			}
			return res;
		}
		
		/// <summary>
		/// Asigna el valor declarado al total
		/// </summary>
		/// <param name="argumentos">Valor declarado parseable a entero</param>
		/// <returns>Respuesta de la ejecución del método</returns>
		public Respuesta SetValorDeclarado(Object[] argumentos)
		{
			Respuesta res = new Respuesta
			{
				Codigo = -1,
				Mensaje = "",
				Error = "Ejecución de método SetValorDeclarado con errores."
			};
			try
			{
				// A null string converts to 0. A non-string argument fails the cast. On any error
				// ValorDeclaradoTotal keeps its previous value and code -1 is returned.
				ValorDeclaradoTotal = Convert.ToInt32((string)argumentos[0], CultureInfo.InvariantCulture);
				// The new declared value is already stored even if the totals below are rejected.
				Respuesta resultado = CalcularTotales();
				if (resultado.Codigo == 1)
				{
					res.Codigo = 1;
					res.Mensaje = "";
				}
				else
				{
					res.Codigo = -1;
					res.Error = resultado.Error;
				}
			}
			catch (FormatException ec)
			{
				Debug.WriteLine("Error>  SetValorDeclarado() " + ec.Message);
			}
			catch (ArgumentNullException ec)
			{
				Debug.WriteLine("Error>  SetValorDeclarado() " + ec.Message);
			}
			catch (ArgumentException ec)
			{
				Debug.WriteLine("Error>  SetValorDeclarado() " + ec.Message);
			}
			catch (Exception ec)
			{
				Debug.WriteLine("Error>  SetvalorDeclarado() " + ec.Message);
			}
			return res;
		}

		/// <summary>
		/// Asigna el texto de la referencia a lo que dice contener
		/// </summary>
		/// <param name="argumentos">Texto con la descripcion de lo que dice contener</param>
		/// <returns>Respuesta de la ejecución del método</returns>
		public Respuesta SetContenido(Object[] argumentos)
		{
			Respuesta res = new Respuesta
			{
				Codigo = -1,
				Mensaje = "",
				Error = "Ejecución de método SetContenido con errores."
			};
			try
			{


				// The text is only stored here. The Liquidador receives it through CalcularTotales
				// when the limits pass.
				_diceContener = (string)argumentos[0];
				Respuesta resultado = CalcularTotales();
				if (resultado.Codigo == 1)
				{
					res.Codigo = 1;
					res.Mensaje = "";

				}
				else
				{
					res.Codigo = -1;
					res.Error = resultado.Error;
				}
			}
			catch (ArgumentNullException ec)
			{
				Debug.WriteLine("Error>   SetContenido() " + ec.Message);
			}
			catch (ArgumentException ec)
			{
				Debug.WriteLine("Error>   SetContenido() " + ec.Message);
			}
			catch (Exception ec)
			{
				Debug.WriteLine("Error>  SetContenido() " + ec.Message);
			}
			return res;
		}
		
		/// <summary>
		/// Asigna el tipo de empaque
		/// </summary>
		/// <param name="argumentos">texto con tipo de empaque</param>
		/// <returns>Respuesta de la ejecución del método</returns>
		public Respuesta SetTipoEmpaque(Object[] argumentos)
		{
			Respuesta res = new Respuesta
			{
				Codigo = -1,
				Mensaje = "",
				Error = "Ejecución de método SetTipoEmpaque con errores."
			};
			try
			{
				// The packing type goes straight to the Liquidador without CalcularTotales, so no
				// limits are checked here. The totals sent are those from the last calculation.
				_tipoEmpaque = (string)argumentos[0];
				App.ModeloBlu.Liquidador.SetPaquetes(PaquetesRecogidos, _diceContener, _tipoEmpaque,
					 ValorDeclaradoTotal);
				res.Codigo = 1;
				res.Error = "";
			}
			catch (ArgumentNullException ec)
			{
				Debug.WriteLine("Error>   SetContenido() " + ec.Message);
			}
			catch (ArgumentException ec)
			{
				Debug.WriteLine("Error>   SetContenido() " + ec.Message);
			}
			catch (Exception ec)
			{
				Debug.WriteLine("Error>  SetContenido() " + ec.Message);
			}
			return res;
		}


		/// <summary>
		/// Ajusta el factor volumétrico a las variables propias 
		/// para el repercutor del kg de volumen, recibe kg*1000000.
		/// </summary>
		/// <param name="factorVolumetrico">
		/// factor x 1.000.000 del cliente</param>
		/// <returns>Respuesta de la ejecución</returns>
		public Respuesta SetParametrosXCliente(decimal factorVolumetrico)
		{
			Respuesta res = new Respuesta
			{
				Codigo = -1,
				Mensaje = "",
				Error = "Ejecución de método SetParametrosXCliente con errores."
			};
			try
			{


				// The factor arrives multiplied by 1.000.000. For example, 400 becomes 0.0004, and
				// GetFactor reverses this.
				_factorVolumetrico = factorVolumetrico / 1000000;

				//Recalcular la variable por paquete de Kg por volumen

				//Actualizar la variable de la colección interna.
				AjustarValoresPaquetexVolumen();

				//Actualiza la variable del label que muestra el resultado del calculo 

				_resultadoCalculoPesoVolumen = 0;



				// Totals are recomputed only after each package's kg by volume has been updated
				// with the new factor.
				Respuesta resultado = CalcularTotales();
				if (resultado.Codigo == 1)
				{
					res.Codigo = 1;
					res.Mensaje = "";
				}
				else
				{
					res.Codigo = -1;
					res.Error = resultado.Error;
				}
			}
			catch (ArgumentNullException ec)
			{
				Debug.WriteLine("Error>   CalcularVolumenPeso() " + ec.Message);
			}
			catch (ArgumentException ec)
			{
				Debug.WriteLine("Error>   CalcularVolumenPeso() " + ec.Message);
			}
			catch (Exception ec)
			{
				Debug.WriteLine("Error>  CalcularVolumenPeso() " + ec.Message);
			}
			return res;
		}

		/// <summary>
		/// Informa si hay o no paquetes en la colección interna
		/// </summary>
		/// <returns>Booleano resultado</returns>
		public bool HayPaquetes()
		{
			// On a null collection the lifted comparison gives false.
			return PaquetesRecogidos?.Count > 0;
		}

		/// <summary>
		/// Devuelve el número de paquete actual. Y lo consulta desde afuera para generar 
		/// el número de paquete interno.
		/// </summary>
		/// <returns>string id de paquete Actual</returns>
		public string GetNumPaqueteActual()
		{
			return _numPaqueteActual;
		}
		
		/// <summary>
		/// Borramos un objeto interno.
		/// </summary>
		/// <param name="id">identificador de objeto interno</param>
		/// <returns>Codigo</returns>
		public int EliminarObjetoInterno(String id)
		{
			int codigoResultado = -1;

			Paquetes pacActual = new Paquetes();
			if (PaquetesRecogidos != null)
			{
				// First throws when no package has this id. This method has no catch, so that
				// exception reaches the caller.
				pacActual = PaquetesRecogidos.First(x => x.IdPaquete == id);
				PaquetesRecogidos.Remove(pacActual);
				for (int i = 0; i < PaquetesRecogidos.Count; i++)
				{
					// Renumbering here follows the same 1..n rule as in EliminarPaquete.
					PaquetesRecogidos[i].IdPaquete = (i + 1).ToString(CultureInfo.InvariantCulture);
				}
				codigoResultado = 1;
			}

			return codigoResultado;
		}

		
		/// <summary>
		/// Devuelve true si hay objetos por lo cual no elimina los campos de peso y de largo en caso de enviarse
		/// la creación de otra nueva orden
		/// </summary>
		/// <returns></returns>
		public bool ObjetoInternoGestionado()
		{
			return PaquetesRecogidos != null && PaquetesRecogidos.Count > 0;
		}

		/// <summary>
		/// Entrega el arreglo de números correspondiente a las propiedades del objeto interno.
		/// </summary>
		/// <param name="id">id a encontrar en el objeto interno</param>
		/// <returns>result[0] = Largo, 1 = Alto, 2 = Ancho, 3 = Peso, 4 = Valor Declarado, 5 = Dice Contener</returns>
		public string[] ObtenerDatosObjetoInterno(String id)
		{
			// An empty array is returned when the collection is null or the id is not found.
			string[] result = new string[0];

			Paquetes pacActual = new Paquetes();
			if (PaquetesRecogidos != null)
			{
				pacActual = PaquetesRecogidos.FirstOrDefault(x => x.IdPaquete == id);
				if (pacActual != null)
				{
					// These values use the current culture, unlike the other methods, which use
					// InvariantCulture.
					result = new[]
					{
						pacActual.Largo.ToString(),
						pacActual.Alto.ToString(),
						pacActual.Ancho.ToString(),
						pacActual.Peso.ToString(),
						pacActual.ValorDeclarado.ToString(),
						pacActual.DiceContener
					};
				}
			}
			return result;
		}

		/// <summary>
		/// Obtiene la cantidad total de paquetes a manera de string
		/// </summary>
		/// <returns>String con la cantidad total de paquetes</returns>
		internal string TotalRecogidos()
		{
			return CantidadTotal.ToString();
		}
		
		/// <summary>
		/// Limpia los valores totales y la colección interna.
		/// </summary>
		public void LimpiarValores()
		{
			_diceContener = "";
			KilosVolumenTotal = 0;
			PesoTotal = 0;
			ValorDeclaradoTotal = 0;
			CantidadTotal = 0;
			// The collection is set to null, not emptied. AgregarPaquetes creates it again when
			// needed, and HayPaquetes returns false for null.
			PaquetesRecogidos = null;
			_tipoEmpaque = string.Empty;

		}
		
		/// <summary>
		/// Devuelve el resultado de kg de volumen del conjunto total de paquetes a grabar
		/// </summary>
		public decimal GetValorPesoVolumen()
		{
			// The cast truncates, so 12.9 gives 12.
			return (int)KilosVolumenTotal;
		}
		
		/// <summary>
		/// Calcula los kg por volumen a partir de las medidas y el factor volumétrico.
		/// </summary>
		/// <returns>Kg por volumen redondeados, o cero si no es positivo</returns>
		public decimal CalculoKgVol(int alto, int ancho, int largo)
		{
			// The factor is applied to the raw product of the dimensions. For example, 0.0004 * 30
			// * 20 * 50 = 12.
			decimal result = _factorVolumetrico * alto * ancho * largo;
			if (result > 0)
			{
				// Math.Round with no mode rounds halves to even, so 2.5 gives 2 and 3.5 gives 4.
				result = Math.Round(result);
				return result;
			}
			else
			{
				return 0;
			}
		}

		#region PrivateMethods

		/// <summary>
		/// Alimenta el objeto interno con los, datos de los controles de la pantalla.
		/// </summary>
		/// <param name="id">Identificador del paquete</param>
		/// <param name="peso">peso</param>
		/// <param name="alto">alto</param>
		/// <param name="largo">largo</param>
		/// <param name="ancho">ancho</param>
		/// <param name="declarado">valor declarado</param>
		/// <param name="contenido">dice contener</param>
		/// <param name="kilosVolumen">kg de volumen</param>
		/// <returns>Código del resultado de la ejecución del método</returns>
		private int AlimentarObjetoInterno(string id, int peso, int alto, int largo, int ancho, int declarado, string contenido, decimal kilosVolumen)
		{
			int resultado = -1;

			if (PaquetesRecogidos == null)
			{
				PaquetesRecogidos = new ObservableCollection<Paquetes>();
			}

			// The package is updated in place when the id is found. The method returns -1 in every
			// case.
			Paquetes pa = PaquetesRecogidos.FirstOrDefault(x => x.IdPaquete == id);
			if (pa != null)
			{
				pa.Peso = peso;
				pa.Alto = alto;
				pa.Largo = largo;
				pa.Ancho = ancho;
				pa.ValorDeclarado = declarado;
				pa.DiceContener = contenido;
				pa.KilosVolumen = kilosVolumen;
			}
			return resultado;
		}
		
		/// <summary>
		/// Devuelve un secuencial de numeros para los paquetes.
		/// </summary>
		private string GenerarIdPaquete()
		{
			try
			{
				if (PaquetesRecogidos != null)
				{
					// The next id is the count plus one. For example, with 3 packages this gives
					// "4". This avoids repeats only while removals renumber the remaining
					// packages.
					_numPaqueteActual = (PaquetesRecogidos.Count() + 1).ToString(CultureInfo.InvariantCulture);
				}
				else
				{
					_numPaqueteActual = "1";
				}

			}
			catch (FormatException ec)
			{
				Debug.WriteLine("Error> GenerarIdPaquete() " + ec.Message);
			}
			catch (ArgumentNullException ec)
			{
				Debug.WriteLine("Error>  GenerarIdPaquete() " + ec.Message);
			}
			catch (ArgumentException ec)
			{
				Debug.WriteLine("Error>  GenerarIdPaquete() " + ec.Message);
			}
			catch (Exception ec)
			{
				Debug.WriteLine("Error>  GenerarIdPaquete() " + ec.Message);
			}
			return _numPaqueteActual;
		}

		/// <summary>
		/// Metodo privado usado para calcular los totales de manera interna en la instacia local.
		/// </summary>
		/// <returns>Respuesta de la ejecución del método</returns>
		private Respuesta CalcularTotales()
		{
			Respuesta res = new Respuesta
			{
				Codigo = -1,
				Error = "Se presento un error en el calculo de totales"
			};
			try
			{
				if (PaquetesRecogidos != null)
				{
					KilosVolumenTotal = 0;
					PesoTotal = 0;
					CantidadTotal = PaquetesRecogidos.Count;
					foreach (Paquetes paquete in PaquetesRecogidos)
					{
						KilosVolumenTotal = KilosVolumenTotal + paquete.KilosVolumen.Value;
						PesoTotal = PesoTotal + paquete.Peso.Value;
					}
					// Exceeding 20.000 returns code -1 early. The totals keep the new sums, and
					// the Liquidador is not updated.
					if (KilosVolumenTotal > 20000)
					{
						res.Error = "Kgxvol Maximo Por Guia es de 20.000";
						return res;
					}
					if (PesoTotal > 20000)
					{
						res.Error = "PesoTotal Maximo Por Guia es de 20.000";
						return res;
					}

					// A nonzero weight of 5 or less is raised to 6. For example, 3.2 becomes 6, 5
					// becomes 6, and 5.5 stays. This happens after the 20.000 check, so that check
					// always sees the raw sum.
					if (PesoTotal != 0)
						PesoTotal = PesoTotal > 5 ? PesoTotal : 6;
				}

				// With no collection the totals are not reset, so this check uses whatever values
				// they already hold.
				if (KilosVolumenTotal < 80000 && PesoTotal < 80000)
				{
					if (App.ModeloBlu.LosClientes.ClienteSeleccionado.SmallBox == 1)
					{
						// The SmallBox accounts accept at most 10 kg in weight or in kg by volume.
						// Because of the minimum above, a nonzero weight ends up between 6 and 10.
						if (KilosVolumenTotal > 10 || PesoTotal > 10)
						{
							res.Error = "Para esta cuenta se maneja un rango entre 6kg – 10kg, ajuste los valores para cumplir con los límites.";
						}
						else
						{
							App.ModeloBlu.Liquidador.SetPaquetes(PaquetesRecogidos, _diceContener, _tipoEmpaque,
							ValorDeclaradoTotal);
							res.Codigo = 1;
						}


						return res;
					}

					{
						// This block runs for every client whose SmallBox is not 1.
						App.ModeloBlu.Liquidador.SetPaquetes(PaquetesRecogidos, _diceContener, _tipoEmpaque,
											 ValorDeclaradoTotal);
						res.Codigo = 1;
					}


				}
				else
				{
					res.Error = "Revise los paquetes ingresados porque el peso calculado es muy elevado.";
				}
			}
			catch (FormatException ec)
			{
				Debug.WriteLine("Error> Paqueteria CalcularTotales() " + ec.Message);
			}
			catch (ArgumentNullException ec)
			{
				Debug.WriteLine("Error>  Paqueteria CalcularTotales() " + ec.Message);
			}
			catch (ArgumentException ec)
			{
				Debug.WriteLine("Error>  Paqueteria CalcularTotales() " + ec.Message);
			}
			catch (Exception ec)
			{
				Debug.WriteLine("Error>  Paqueteria CalcularTotales() " + ec.Message);
			}
			return res;
		}



		/// <summary>
		/// Rehace la variable de kg x volumen de cada paquete de la coleccion interna.
		/// </summary>
		private void AjustarValoresPaquetexVolumen()
		{
			if (PaquetesRecogidos != null && PaquetesRecogidos.Count > 0)
			{

				foreach (Paquetes pac in PaquetesRecogidos)
				{
					// Only packages with all three dimensions positive are recalculated; the
					// others keep their current kilos by volume.
					if ((decimal)pac.Alto.Value > 0 && (decimal)pac.Ancho.Value > 0 && (decimal)pac.Largo.Value > 0)
					{
						decimal volumenResult = CalculoKgVol(pac.Alto.Value, pac.Ancho.Value, pac.Largo.Value);
						pac.KilosVolumen = volumenResult;
					}
				}
			}
		}
		#endregion


		#region PrivateVariables

		/// <summary>
		/// Factor volumétrico actual medido en la división ^4 por defecto o con el valor
		/// aportado por el cliente seleccionado.
		/// </summary>
		private decimal _factorVolumetrico = 0.0004M;

		/// <summary>
		/// Identificador del paquetes actual.
		/// </summary>
		private String _numPaqueteActual;

		/// <summary>
		/// Tipo de empaque
		/// </summary>
		private String _tipoEmpaque;
		private string _diceContener;
		private decimal _resultadoCalculoPesoVolumen;
		#endregion

		/// <summary>
		/// Devuelve el factor volumétrico en notación normal
		/// </summary>
		/// <returns>Factor en decimal normal</returns>
		public decimal GetFactor()
		{
			return _factorVolumetrico * 1000000;
		}

		/// <summary>
		/// informa los datos totales a ser presentados.
		/// </summary>
		/// <returns>
		/// <returns>PesoTotal , CantidadTotal , ValorDeclaradoTotal , KilosVolumenTotal</returns>
		/// </returns>
		public string[] GetDatosTotales()
		{
			// Weight and kg by volume are truncated to int. The order of the array is fixed and
			// the callers read it by position.
			return new[]
			{
				((int)PesoTotal).ToString(CultureInfo.InvariantCulture), CantidadTotal.ToString(CultureInfo.InvariantCulture),
				ValorDeclaradoTotal.ToString(CultureInfo.InvariantCulture),
				((int)KilosVolumenTotal).ToString(CultureInfo.InvariantCulture)
			};
		}
	}
}
