namespace QuadaLor.WaterMark
{
    /// <summary>
    /// Settings for placing a watermark image on a product. None of the setters checks its range.
    /// </summary>
    public class ConfigImageWaterMark
    {
        /// <summary>
        /// Ancho Porcentaje que la imagen puede ocupar del total del producto.
        /// </summary>
        public int PercentImageWidth
        {
            get { return iPercentImageWidth; }
            set { iPercentImageWidth=value; }
        }
        
        /// <summary>
        /// Alto Porcentaje que la imagen puede ocupar del total del producto.
        /// </summary>
        public int PercentImageHeigth
        {
            get { return iPercentImageHeigth; }
            set { iPercentImageHeigth=value; }
        }
        /// <summary>
        ///Obtener o Establecer la posicion donde se colocará la imagen del total del Producto.- Porcentaje del Top..
        /// </summary>
        public int PercentImageTop
        {
            get { return iPercentImageTop; }
            set {
                iPercentImageTop=value;
            }
        }
        
        /// <summary>
        ///Obtener o Establecer la posicion donde se colocará la imagen del total del Producto.- Porcentaje del Left..
        /// </summary>
        public int PercentImageLeft
        {
            get {
                return iPercentImageLeft;
            }
            set {
                iPercentImageLeft=value;
            }
        }

        /// <summary>
        /// Obtener o Establecer los puntos por pulgada en la que esta la imagen.
        /// </summary>
        public int DPI
        {
            get { return iDPI; }
            set { iDPI=value; }
        }

        /// <summary>
        /// Indica si se forzaran los DPI de la imagen.
        /// </summary>
        public bool ForcedDPI
        {
            get { return bForcedDPI; }
            set { bForcedDPI=value; }
        }

        /// <summary>
        /// Opacidad de la imagen a agregar
        /// </summary>
        public int OpacityImage
        {
            get { return iOpacityImage; }
            set { iOpacityImage=value; }
        }

        /// <summary>
        /// Ruta de la imagen a agregar.
        /// </summary>
        public string PathImage
        {
            get { return strPathImage; }
            set { strPathImage=value; }
        }
        /// <summary>
        /// The defaults leave a 1% margin on each side, since 1 + 98 + 1 = 100. On a product 2000
        /// pixels wide, the image would take 1960 pixels starting 20 pixels from the left.
        /// </summary>
        private int iPercentImageWidth = 98;
        private int iPercentImageHeigth = 98;
        private int iPercentImageTop = 1;
        private int iPercentImageLeft = 1;
        private int iDPI = 100;
        private bool bForcedDPI = false;
        private int iOpacityImage = 90;
        /// <summary>
        /// The default is an absolute path on drive C; set PathImage on any other machine layout.
        /// </summary>
        private string strPathImage = "c:\\WaterMark.PNG";
    
    }
}
