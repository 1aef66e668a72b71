namespace Entity
{
    public class CRMSaleOrderAnalysisEntity
    {
    }
}
