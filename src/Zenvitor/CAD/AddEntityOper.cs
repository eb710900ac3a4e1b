/*
 * Lets the user draw new CAD entities through an EntitiesCreator. A mouse press draws the snap
 * trace and, when an entity type other than None or Polyline is chosen, enables the creator for
 * that type. While drawing, the creator calls back into GetRealPoint to turn screen pixels into
 * drawing coordinates, using the parent's image rectangle and CADImage. When the creator signals
 * the end of drawing, EndAddEntity resets the chosen type, disables the creator and notifies the
 * finished handler. EntCreator must be assigned before the first press that enables it.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using CADImport.Professional;
using CADImport;
using CADImport.FaceModule;

namespace Zenvitor.CAD
{
    class AddEntityOper : Element
    {
        private bool mouseDown;

        private EntitiesCreator entCreator;

        private CreatorType addEntity;
        /// <summary>
        /// Класс позволяющий добавлять новые объекты
        /// </summary>
        public EntitiesCreator EntCreator
        {
            get 
            { 
                return this.entCreator; 
            }
            set 
            { 
                // Only a different instance gets hooked, so assigning the same creator again adds
                // no second subscription; a null creator is stored without hooks.
                if ( this.entCreator != value ) 
                {
                    this.entCreator = value;
                    if (this.entCreator != null)
                    {
                        //subscribe to event when end entity draw
                        this.EntCreator.EndEntityDraw += 
                            new CADImportForms.ChangeOptionsEventHandler ( this.EndAddEntity );

                        //subscribe to event when call back point event
                        this.EntCreator.GetRealPointEvent +=
                            new GetRealPointEvent ( this.GetRealPoint );
                    }
                    
                    
                }
            }
        }
        /// <summary>
        /// Указывает включен ли в данный момент добавлением новых объектов
        /// </summary>
        public bool CreateNewEntity
        {
            get
            {
                // Polyline counts as not active whether or not ParCadImage is loaded, so only the
                // other non-None types turn creation on.
                bool isPolyline = this.addEntity == CreatorType.Polyline;

                if (Parent.ParCadImage == null && isPolyline) { return false; }
                else if (Parent.ParCadImage != null && isPolyline) { return false; }
                
                return this.addEntity != CreatorType.None;
            }
        }
        /// <summary>
        /// The current type of entity.
        /// </summary>
        public CreatorType AddEntity
        {
            get { return this.addEntity; }
            set
            {
                if ( this.addEntity != value )
                {
                    this.addEntity = value;
                }

            }
        }


        /// <summary>
        /// Добавляем в слой новый объект
        /// </summary>
        /// <param name="e"></param>
        public override void HandleMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            this.mouseDown = true;
            this.IsMoveCADImage = false;
            
            RectangleF proportionalRect = this.Parent.ParImageRectF;

            // This runs before the creator is enabled, so a press shows the snap point even when
            // no type is chosen; ParCadImage is used here without a null check.
            this.Parent.ParCadImage.DrawSnapTrace(e.X, e.Y, this.Parent.ParPictureBox,proportionalRect);

            if (this.CreateNewEntity)
            {
                this.EnableNewEntityCreator();
            }
        }
        /// <summary>
        /// при перемещении мыши выводит трассировку привязки.
        /// </summary>
        /// <param name="e"></param>
        public override void HandleMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            // With no image loaded there is no snap trace to draw.
            if (this.Parent.ParCadImage == null) { return; }

            // Taking focus on hover lets the picture box receive keyboard input without a click
            // first.
            if (!this.Parent.ParPictureBox.Focused)
                this.Parent.ParPictureBox.Focus();

            System.Drawing.RectangleF proportionalRect = this.Parent.ParImageRectF;

            this.Parent.ParCadImage.DrawSnapTrace(e.X, e.Y, this.Parent.ParPictureBox, proportionalRect);
        }
        /// <summary>
        /// завершение добавления объекта
        /// </summary>
        /// <param name="val"></param>
        public void EndAddEntity(bool val)
        {
            this.mouseDown = val;
            // Clearing the type makes CreateNewEntity false, so the next press does not restart
            // the creator until a new type is chosen.
            this.AddEntity = CreatorType.None;
            this.entCreator.Disable();

            // The null check lets the operation finish when nothing listens for completion.
            if (this.OperFinishedHandler != null) 
            {
                this.OperFinishedHandler(); 
            }
        }

        /// <summary>
        /// Callback for the creator's GetRealPointEvent; it reads the parent's rectangle and image
        /// at call time, so pans and zooms made while drawing are taken into account.
        /// </summary>
        public DPoint GetRealPoint(int x, int y, bool useGrid)
        {
            return GetRealPoint(x, y, this.Parent.ParImageRectF, this.Parent.ParCadImage, useGrid, true);
        }

        /// <summary>
        /// Включает в состояние добавлением нового объекта
        /// </summary>
        private bool EnableNewEntityCreator()
        {
            CreatorType t = this.addEntity;

            // None means no type is chosen, so the creator is left alone and false is returned.
            if ( t != CreatorType.None )
            {
                this.entCreator.EnableCreator(t);
                return true;
            }
            return false;
        }
    }
}
