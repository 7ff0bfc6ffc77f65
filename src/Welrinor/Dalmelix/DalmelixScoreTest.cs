/*
 * A score test MonoBehaviour with level and score input fields and a score manager reference; its
 * three public methods have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Welrinor.Dalmelix
{
    public class DalmelixScoreTest : MonoBehaviour
    {
        public InputField levelText;
        public InputField scoreText;
        DalmelixScoreManager dalmelixScoreManager;

        public void SubmitScore()
        {
        }

        public void LoadScore()
        {
        }

        public void LoadFriendScore()
        {
        }
    }
}
