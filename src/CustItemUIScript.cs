/*
 * Fills a customer panel with name, level, job type and cash formatted without a sign, taken from
 * a UserCustomer given to Setup; GoOut turns off follow-customer mode on the zoom UI.
 */
using UnityEngine;

public class CustItemUIScript : MonoBehaviour {

    public ImageTextLinker2D ITL;

    private DataObject.UserCustomer casheCustomer;

    public void Setup(DataObject.UserCustomer _uc)
    {
        casheCustomer = _uc;
        dataInput(_uc);
    }

    private void dataInput(DataObject.UserCustomer _uc)
    {
        Debug.Log("ID = " + _uc.getUserCustomerId());
        ITL.PutText(0, GameText.getInstance().GetCustomerName((int)_uc.getUserCustomerId()));
        ITL.PutText(1, "Lv." + _uc.getUserCustomerLevel());
        ITL.PutText(2, GameText.getInstance().GetJobTypeName((int)_uc.getUserCustomerType()));
        // Cash is passed to FormatCostNoSign as a double, so its display format is set there.
        ITL.PutText(3, AssemblyCSharp.FormatUtils.FormatCostNoSign((double)_uc.getUserCustomerCash()));

    }

    public void GoOut()
    {
        ZoomUIScript.GetInstance().SetFollowCustomerMode(false, null);
    }

}
