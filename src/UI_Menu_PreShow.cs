/*
 * Awake stores the component in the static Instance. Each show method destroys the earlier preview
 * of the same kind, then creates an empty GameObject at this object's local origin, named after
 * the model. Showing a role or a pet also removes the mount preview; a transform replaces only the
 * role preview.
 */
using GameCommon;
using UnityEngine;

/// <summary>
/// The menu's previews of role, pet and mount: empty objects named after the model, with no game logic.
/// </summary>
public class UI_Menu_PreShow : MonoBehaviour
{
    public static UI_Menu_PreShow Instance;

    public int ShowRoleID;

    GameObject currentRole;
    GameObject currentPet;
    GameObject currentMount;

    void Awake()
    {
        Instance = this;
    }

    public void DesCurrentRole()
    {
        if (currentRole)
            Destroy(currentRole);
        // Destroy finishes only at the end of the frame, so the field is cleared right away; later
        // checks then see no preview.
        currentRole = null;
    }

    public void DesCurrentPet()
    {
        if (currentPet)
            Destroy(currentPet);
        currentPet = null;
    }

    void DesCurrentMount()
    {
        if (currentMount)
            Destroy(currentMount);
        currentMount = null;
    }

    public void RoleShow(int roleId)
    {
        DesCurrentRole();
        DesCurrentMount();
        ShowRoleID = roleId;
        currentRole = CreatePreview(RoleAssetmanager.Instance.GetRoleData(roleId));
    }

    /// <summary>
    /// Transformation preview: the robot model is named "<role model>_robot".
    /// </summary>
    public void RoleTransform(int roleId)
    {
        DesCurrentRole();
        currentRole = CreatePreview(RoleAssetmanager.Instance.GetRoleData(roleId) + "_robot");
    }

    public void PetShow(int petId, int slot)
    {
        DesCurrentPet();
        DesCurrentMount();
        // If no row matches petId, no pet preview is shown.
        foreach (PetData pet in DataFileManager.Instance.GetData<PetData>("Pet"))
        {
            if (pet.id == petId)
                currentPet = CreatePreview(pet.resName);
        }
    }

    public void MountShow(int mountId, int mode)
    {
        DesCurrentMount();
        // For example, mount 2 gives an object named "Mount_2".
        currentMount = CreatePreview("Mount_" + mountId);
    }

    GameObject CreatePreview(string name)
    {
        GameObject obj = new GameObject(name);
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        return obj;
    }
}
