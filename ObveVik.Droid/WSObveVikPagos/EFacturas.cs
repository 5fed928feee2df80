using System.Diagnostics;
using System.Web.Services;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System;
using System.Xml.Serialization;

namespace ObveVik.Droid.WSObveVikPagos
{

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9221.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://tempuri.org/")]
    public partial class EFacturas
    {
        private string idFacturaField;

        private System.DateTime fechaHoraFacturaField;

        private string identificacionField;

        private string vendedorField;

        private string nombreClienteField;

        private string direccionClienteField;

        private string telefonoClienteField;

        private string nombreDestinoField;

        private string direccionDestinoField;

        private string telefonoDestinoField;

        private string celularDestinoField;

        private string idOrigenField;

        private string idDestinoField;

        private System.Nullable<float> kilosField;

        private System.Nullable<int> kilosXvolumenField;

        private string contenidoField;

        private System.Nullable<int> valorFleteField;

        private System.Nullable<int> manejoField;

        private System.Nullable<int> valorDeclaradoField;

        private string articuloField;

        private System.Nullable<int> cantidadField;

        private System.Nullable<int> totalField;

        private System.Nullable<int> idGuiaOriginalField;

        private System.Nullable<int> maOrdenCargue_IdField;

        private string obsField;

        private System.Nullable<decimal> descuentoManejoField;

        private System.Nullable<decimal> descuentoFleteField;

        private string formaPagoField;

        private string anexoField;

        private decimal idCuentaClienteField;

        private bool isClieteEsporadicoField;

        private string tipoEmpaqueField;

        private decimal longitudField;

        private decimal latitudField;

        private string zonaField;

        private string guiaField;

        private string codigoBarraField;

        private string referenciaField;

        private string nombreRemitenteField;

        private string documentoRemitenteField;

        private string direccionRemitenteField;

        private string telefonoRemitenteField;

        private string correoRemitenteField;

        private string celularClienteField;

        private string emailClienteField;

        private string emailDestinoField;

        private string identificacionDestinoField;

        private bool isfacturaElectronicaField;

        public string IdFactura
        {
            get
            {
                return idFacturaField;
            }
            set
            {
                idFacturaField = value;
            }
        }

        public System.DateTime FechaHoraFactura
        {
            get
            {
                return fechaHoraFacturaField;
            }
            set
            {
                fechaHoraFacturaField = value;
            }
        }

        public string Identificacion
        {
            get
            {
                return identificacionField;
            }
            set
            {
                identificacionField = value;
            }
        }

        public string Vendedor
        {
            get
            {
                return vendedorField;
            }
            set
            {
                vendedorField = value;
            }
        }

        public string NombreCliente
        {
            get
            {
                return nombreClienteField;
            }
            set
            {
                nombreClienteField = value;
            }
        }

        public string DireccionCliente
        {
            get
            {
                return direccionClienteField;
            }
            set
            {
                direccionClienteField = value;
            }
        }

        public string TelefonoCliente
        {
            get
            {
                return telefonoClienteField;
            }
            set
            {
                telefonoClienteField = value;
            }
        }

        public string NombreDestino
        {
            get
            {
                return nombreDestinoField;
            }
            set
            {
                nombreDestinoField = value;
            }
        }

        public string DireccionDestino
        {
            get
            {
                return direccionDestinoField;
            }
            set
            {
                direccionDestinoField = value;
            }
        }

        public string TelefonoDestino
        {
            get
            {
                return telefonoDestinoField;
            }
            set
            {
                telefonoDestinoField = value;
            }
        }

        public string CelularDestino
        {
            get
            {
                return celularDestinoField;
            }
            set
            {
                celularDestinoField = value;
            }
        }

        public string IdOrigen
        {
            get
            {
                return idOrigenField;
            }
            set
            {
                idOrigenField = value;
            }
        }

        public string IdDestino
        {
            get
            {
                return idDestinoField;
            }
            set
            {
                idDestinoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<float> Kilos
        {
            get
            {
                return kilosField;
            }
            set
            {
                kilosField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> KilosXvolumen
        {
            get
            {
                return kilosXvolumenField;
            }
            set
            {
                kilosXvolumenField = value;
            }
        }

        public string Contenido
        {
            get
            {
                return contenidoField;
            }
            set
            {
                contenidoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> ValorFlete
        {
            get
            {
                return valorFleteField;
            }
            set
            {
                valorFleteField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> Manejo
        {
            get
            {
                return manejoField;
            }
            set
            {
                manejoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> ValorDeclarado
        {
            get
            {
                return valorDeclaradoField;
            }
            set
            {
                valorDeclaradoField = value;
            }
        }

        public string Articulo
        {
            get
            {
                return articuloField;
            }
            set
            {
                articuloField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> Cantidad
        {
            get
            {
                return cantidadField;
            }
            set
            {
                cantidadField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> Total
        {
            get
            {
                return totalField;
            }
            set
            {
                totalField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> IdGuiaOriginal
        {
            get
            {
                return idGuiaOriginalField;
            }
            set
            {
                idGuiaOriginalField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<int> maOrdenCargue_Id
        {
            get
            {
                return maOrdenCargue_IdField;
            }
            set
            {
                maOrdenCargue_IdField = value;
            }
        }

        public string Obs
        {
            get
            {
                return obsField;
            }
            set
            {
                obsField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> DescuentoManejo
        {
            get
            {
                return descuentoManejoField;
            }
            set
            {
                descuentoManejoField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<decimal> DescuentoFlete
        {
            get
            {
                return descuentoFleteField;
            }
            set
            {
                descuentoFleteField = value;
            }
        }

        public string FormaPago
        {
            get
            {
                return formaPagoField;
            }
            set
            {
                formaPagoField = value;
            }
        }

        public string Anexo
        {
            get
            {
                return anexoField;
            }
            set
            {
                anexoField = value;
            }
        }

        public decimal IdCuentaCliente
        {
            get
            {
                return idCuentaClienteField;
            }
            set
            {
                idCuentaClienteField = value;
            }
        }

        public bool IsClieteEsporadico
        {
            get
            {
                return isClieteEsporadicoField;
            }
            set
            {
                isClieteEsporadicoField = value;
            }
        }

        public string TipoEmpaque
        {
            get
            {
                return tipoEmpaqueField;
            }
            set
            {
                tipoEmpaqueField = value;
            }
        }

        public decimal Longitud
        {
            get
            {
                return longitudField;
            }
            set
            {
                longitudField = value;
            }
        }

        public decimal Latitud
        {
            get
            {
                return latitudField;
            }
            set
            {
                latitudField = value;
            }
        }

        public string Zona
        {
            get
            {
                return zonaField;
            }
            set
            {
                zonaField = value;
            }
        }

        public string Guia
        {
            get
            {
                return guiaField;
            }
            set
            {
                guiaField = value;
            }
        }

        public string CodigoBarra
        {
            get
            {
                return codigoBarraField;
            }
            set
            {
                codigoBarraField = value;
            }
        }

        public string Referencia
        {
            get
            {
                return referenciaField;
            }
            set
            {
                referenciaField = value;
            }
        }

        public string NombreRemitente
        {
            get
            {
                return nombreRemitenteField;
            }
            set
            {
                nombreRemitenteField = value;
            }
        }

        public string DocumentoRemitente
        {
            get
            {
                return documentoRemitenteField;
            }
            set
            {
                documentoRemitenteField = value;
            }
        }

        public string DireccionRemitente
        {
            get
            {
                return direccionRemitenteField;
            }
            set
            {
                direccionRemitenteField = value;
            }
        }

        public string TelefonoRemitente
        {
            get
            {
                return telefonoRemitenteField;
            }
            set
            {
                telefonoRemitenteField = value;
            }
        }

        public string CorreoRemitente
        {
            get
            {
                return correoRemitenteField;
            }
            set
            {
                correoRemitenteField = value;
            }
        }

        public string CelularCliente
        {
            get
            {
                return celularClienteField;
            }
            set
            {
                celularClienteField = value;
            }
        }

        public string EmailCliente
        {
            get
            {
                return emailClienteField;
            }
            set
            {
                emailClienteField = value;
            }
        }

        public string EmailDestino
        {
            get
            {
                return emailDestinoField;
            }
            set
            {
                emailDestinoField = value;
            }
        }

        public string IdentificacionDestino
        {
            get
            {
                return identificacionDestinoField;
            }
            set
            {
                identificacionDestinoField = value;
            }
        }

        public bool IsfacturaElectronica
        {
            get
            {
                return isfacturaElectronicaField;
            }
            set
            {
                isfacturaElectronicaField = value;
            }
        }
    }
}
