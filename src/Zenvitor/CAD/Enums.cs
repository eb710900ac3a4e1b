namespace Zenvitor.CAD.Enums
{
    /// <summary>
    /// The operation that gets the drawing control's mouse events.
    /// </summary>
    public enum CadOperEnum
    {
        SelectEntityOper,
        AddEntityOper,
        AddAnnotationOper,
    }

    /// <summary>
    /// The measure and text tools of AddAnnotationOper.
    /// </summary>
    public enum AnnotationOperEnum
    {
        None,
        AddAlignAnnotation,
        AddLinearAnnotation,
        AddPolyAnnotation,
        AddRadiusAnnotation,
        AddAreaAnnotation,
        AddArcAnnotation,
        AddAngleAnnotation,
        AddTextAnnotation,
    }
}
