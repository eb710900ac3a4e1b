/*
 * Shows a modal layer dialog for a CADImage. When the dialog reports a layer change, it clears the
 * image's selection and markers and raises LayerVisiableChanged so listeners can react.
 */
using System;
using CADImport;
using System.Windows.Forms;

using CADImport.FaceModule;

namespace Zenvitor.CAD
{
    class LayerOper
    {
        public delegate void LayerVisiableChangedEventHandler(LayerOper sender);

        /// <summary>
        /// Starts with an empty handler, so raising it with no subscribers does not fail.
        /// </summary>
        public event LayerVisiableChangedEventHandler LayerVisiableChanged = delegate { };

        private CADImage cadImage;

        private LayerForm layForm = new LayerForm();

        public CADImage CadImage
        {
            set
            {
                // Assigning a different image opens the dialog at once and blocks until it closes;
                // assigning the same image does nothing.
                if ( cadImage != value )
                {
                    cadImage = value;
                    layForm.TitleText = LangEx.Get("LayerManagement");
                    OpenLayerForm();
                } 
            }
            get
            {
                return this.cadImage;
            }
        }

        public LayerOper()
        {
            layForm.LayerChanged += LForm_LayerChanged;
        }

        private void LayForm_LayerDeleted()
        {
            cadImage.Converter.Entities.Clear();
            LayerVisiableChanged(this);
        }

        private void LForm_LayerChanged()
        {
            cadImage.ClearSelection();
            cadImage.ClearMarkers();
            LayerVisiableChanged(this);
        }

        private void OpenLayerForm()
        {
            layForm.SetLayList(this.cadImage.Converter.Layers);
            layForm.ShowDialog();
        }


    }
}
