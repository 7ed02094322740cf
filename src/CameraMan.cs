/*
 * Moves and turns the camera rig with DOTween: lobby panels are reached by yaw turns, the left and
 * right play positions by sliding along x, and there is also a dip and a shake. Most moves first
 * kill the transform's running tweens so a new move does not fight an old one.
 */
using UnityEngine;
using DG.Tweening;

public class CameraMan : MonoBehaviour
{
    PlayerObject m_player;
    PlayerGuide m_playerGuide;
    public Transform m_transform;

    Camera m_camera;
    System.Action m_cameraAction;
    private void Start()
    {
        // Returns before caching anything when GameManager has no player, leaving m_transform as
        // set in the inspector and m_camera null.
        if (!GameManager.Instance.m_player)
            return;

        m_player = GameManager.Instance.m_player;
        m_playerGuide = GameManager.Instance.m_playerGuide;
        m_transform = transform;
        m_camera = Camera.main;

    }
    public void InitStartPlayPosition()
    {
        m_transform.DOKill();

        m_transform.localPosition = new Vector3(1.3f, 0, 0);
        m_transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }
    public void InitTweenStartPlayPosition()
    {
        m_transform.DOKill();
        // Unlike InitStartPlayPosition, the position eases over 2.2 seconds while the rotation
        // snaps to zero at once.
        m_transform.DOLocalMove(new Vector3(1.3f, 0, 0), 2.2f).SetEase(Ease.InOutQuad);
        m_transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
    }

    public void MoveLobbyStartPanel()
    {
        m_transform.DOKill();
        m_transform.DOLocalRotate(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.OutQuad);
    }
    public void MoveLobbyOptionPanel()
    {
        m_transform.DOKill();
        m_transform.DOLocalRotate(new Vector3(0, 30f, 0), 0.4f).SetEase(Ease.OutQuad);
    }
    public void MoveLobbyThemaPanel()
    {
        m_transform.DOKill();
        m_transform.DOLocalRotate(new Vector3(0, -30f, 0), 0.4f).SetEase(Ease.OutQuad);
    }
    public void MoveLobbyVehiclePanel()
    {
        m_transform.DOKill();
        m_transform.DOLocalRotate(new Vector3(0, -15f, 0), 0.4f).SetEase(Ease.OutQuad);
    }
    public void MoveLobbyRecordPanel()
    {
        m_transform.DOKill();
        m_transform.DOLocalRotate(new Vector3(0, 15f, 0), 0.4f).SetEase(Ease.OutQuad);
    }
    public void MoveLeft()
    {
        m_transform.DOKill();
        m_transform.DOLocalMove(new Vector3(-1.3f, 0f, 0), 0.6f).SetEase(Ease.OutQuad);
        m_transform.DOLocalRotate(new Vector3(0f, 0f, 0), 0.6f).SetEase(Ease.OutQuad);
    }
    public void MoveRight()
    {
        m_transform.DOKill();
        m_transform.DOLocalMove(new Vector3(1.3f, 0f, 0), 0.6f).SetEase(Ease.OutQuad);
        m_transform.DOLocalRotate(new Vector3(0f, 0f, 0), 0.6f).SetEase(Ease.OutQuad);
    }
    public void MoveDown()
    {
        m_transform.DOKill();

        // Tilts down 8 degrees in 0.3 s, then after a 0.2 s delay eases back to level over 0.5 s,
        // about 1.0 s in all.
        m_transform.DOLocalRotate(new Vector3(-8, 0f, 0), 0.3f).SetEase(Ease.OutQuad).OnComplete(
        delegate { m_transform.DOLocalRotate(new Vector3(0f, 0f, 0), 0.5f).SetEase(Ease.OutQuad).SetDelay(0.2f); });

        // Pulls back to z = -1 in 0.3 s and returns to 0 after a 0.1 s delay, finishing 0.1 s
        // before the tilt does.
        transform.DOLocalMoveZ(-1.0f, 0.3f).SetEase(Ease.OutQuad).OnComplete(
        delegate { m_transform.DOLocalMoveZ(0f, 0.5f).SetEase(Ease.OutQuad).SetDelay(0.1f); });
    }
    public void ShakeCamera()
    {
        // No DOKill here, so the shake layers on top of any move in progress.
        m_transform.DOShakePosition(0.7f, 0.7f, 20, 180f);
    }
    public void ResetCamera()
    {
        m_transform.localPosition = new Vector3(0, 0, 0);
        m_transform.localRotation = Quaternion.identity;
    }
}
