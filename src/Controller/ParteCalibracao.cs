namespace TelreVex.Controller
{
    /// <summary>
    /// The stage of the E-Hit calibration that AquisicaoSerial reports through ChangeState_Play.
    /// </summary>
    public enum ParteCalibracao
    {
        PrimeiraParte = 0,
        Invalida = 1,
        Valida = 2,
        SegundaParte = 3,
        SensorCalibrado = 4
    }
}
