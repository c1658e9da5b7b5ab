using UnityEngine;

namespace TPC_Controller.DZInteractiveObject
{
    /// <summary>
    /// A fighter's body and the actions it can start.
    /// </summary>
    public class Human : InteractiveObject
    {
        public HumanActions Actions { get; private set; }

        private void Awake()
        {
            Actions = new HumanActions(this);
        }

        /// <summary>
        /// The action groups of a human.
        /// </summary>
        public class HumanActions
        {
            public HumanActions(Human human)
            {
                Attacks = new AttackActions(human);
                Moving = new MovingActions(human);
            }

            public AttackActions Attacks { get; }
            public MovingActions Moving { get; }
        }

        /// <summary>
        /// The attacks of a human.
        /// </summary>
        public class AttackActions
        {
            public AttackActions(Human human)
            {
                AnyAttack = new AttackAction(human);
            }

            public AttackAction AnyAttack { get; }
        }

        /// <summary>
        /// An attack played on the body's Animator.
        /// </summary>
        public class AttackAction
        {
            private readonly Human _human;

            public AttackAction(Human human)
            {
                _human = human;
            }

            public void StartAction(InteractiveObject target)
            {
                Animator animator = _human.GetComponent<Animator>();
                if (animator != null)
                {
                    animator.SetTrigger("attack");
                }
                Debug.Log(_human.transform.root.name + " attacks " + (target != null ? target.transform.root.name : "ahead"));
            }
        }

        /// <summary>
        /// The movements of a human.
        /// </summary>
        public class MovingActions
        {
            public MovingActions(Human human)
            {
                Move = new MoveAction(human);
            }

            public MoveAction Move { get; }
        }

        /// <summary>
        /// Sideways dodges: one unit along the body's right vector.
        /// </summary>
        public class MoveAction
        {
            private readonly Human _human;

            public MoveAction(Human human)
            {
                _human = human;
            }

            public void DodgeToLeft()
            {
                _human.transform.position -= _human.transform.right;
                Debug.Log(_human.transform.root.name + " dodges to the left");
            }

            public void DodgeToRight()
            {
                _human.transform.position += _human.transform.right;
                Debug.Log(_human.transform.root.name + " dodges to the right");
            }
        }
    }
}
