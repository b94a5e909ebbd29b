/*
 * A pooled coin that flies along a wavy path from a start point to a target near the top of the
 * camera view, then credits resources and releases itself. Fly stores the start and runs
 * FlyFunction as a task, which takes 70 steps.
 */
using UnityEngine;
using System.Collections;

public class Gold
{
  private Vector3 StartPosition_;
  private Vector3 endPosition = new Vector3(-0.57f, 3.17f, 0);
  private GameObject gameObject_;

  private float omega;
  private Vector3 StarToEnd_;

  private int fenshu = 70;
  private float zhenfu = 1.5f;

  public Gold()
  {
      
  }
  public void SetInformation(GameObject gameObject)
  {
      gameObject_ = gameObject;
  }

  public void Fly(Vector3 startPosition,int resource)
  {
      StartPosition_ = startPosition;
      new Task(FlyFunction(resource), Task.Type.Local, true);
  }

  private IEnumerator FlyFunction(int resource)
  {
      float zhenfu2 = zhenfu;
      float waitTime = 0.01f;
      for (int i = 0; i < fenshu; i++)
      {
          // The target X is recomputed every step, so it follows the camera during the flight.
          endPosition = new Vector3(-0.57f + Camera.main.transform.position.x, 3.17f, 0);
          // omega spans 12.566371 radians across the horizontal distance, so the sine completes
          // two full waves over the flight.
          omega = 12.566371f / (endPosition.x - StartPosition_.x);
          StarToEnd_ = endPosition - StartPosition_;
          float x = i * StarToEnd_.x / fenshu;
          float yIncrement = StarToEnd_.y * x / StarToEnd_.x;
          // Height is the sine wave added to the straight start-to-end line. The amplitude drops
          // by 1.5/70 per step, reaching near 0 at the end.
          float y = zhenfu2 * Mathf.Sin(omega * x) + StartPosition_.y + yIncrement;
          gameObject_.transform.position = new Vector3(StartPosition_.x + x, y);
          zhenfu2 -= zhenfu / fenshu;
          yield return new WaitForSeconds(waitTime);
          waitTime -= waitTime / fenshu;
      }
      AudioControl.Instance.PlaySound(AudioControl.SounType.GetGold);
      // Resources are credited only after the last step. The object and this Gold return to their
      // pools before the gold animation plays.
      BuildService.Instance.ChangeResource(resource);
      GameObjectPool.Instance.ReleaseGameObject(gameObject_);
      ObjectPool<Gold>.Instance.ReleseObject(this);
      Fight.Instance.PlayGetGoldAnimation();
      
  }
}
