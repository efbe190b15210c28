/*
 * Tests two user-interface rules on bare controls, without a game run. One covers list scrolling,
 * with cursor moves reported to the owner through a bridge. The other covers how
 * UserInterfaceManager.Active reorders a list of controls and sets their flags.
 */
using System.Collections.Generic;
using TormeBex;
using Xunit;

namespace FunnyDancing.Tests
{
	/// <summary>
	/// ユーザーインターフェースの規則（行より多い項目のスクロール、アクティブの受け渡し）
	/// </summary>
	public class UserInterfaceTests
	{
		[Fact]
		public void ListScrollsWhenItHoldsMoreItemsThanRowsAndStopsAtTheEnds()
		{
			List<int> cursor = new List<int>();
			UserInterfaceList list = new UserInterfaceList();
			// The bridge records the new index from each Cursor command the list sends about
			// itself.
			list.SetOwner(new UserInterfaceBridge((message, userinterface, param1, param2) => {
				if (message == UserInterfaceMessage.Command && param1 == (int)UserInterfaceCommand.Cursor && userinterface == list) {
					cursor.Add(param2);
				}
			}));
			list.SetRect(0, 0, 200, 112);	// (112 - 40) / 36 = 2 行
			foreach (string item in new[] { "0", "1", "2", "3" }) {
				list.Put(item);
			}
			for (int i = 0; i < 4; i++) {
				list.SendMessage(UserInterfaceMessage.Input, (int)Operate.Down, 0);
			}
			for (int i = 0; i < 4; i++) {
				list.SendMessage(UserInterfaceMessage.Input, (int)Operate.Up, 0);
			}
			// Eight presses give only six cursor reports, because the fourth Down at the last item
			// and the fourth Up at the first item send nothing.
			Assert.Equal(new[] { 1, 2, 3, 2, 1, 0 }, cursor);
		}

		[Fact]
		public void ActiveMovesToTheTopAndTakesTheActiveBitFromTheOthers()
		{
			UserInterfaceText first = new UserInterfaceText();
			UserInterfaceText second = new UserInterfaceText();
			first.SetStatus(UserInterfaceStatus.Show);
			second.SetStatus(UserInterfaceStatus.Show);
			List<UserInterfaceBase> uiList = new List<UserInterfaceBase> { first, second };
			UserInterfaceManager.Active(uiList, first);
			Assert.Equal(UserInterfaceStatus.Show | UserInterfaceStatus.Active, first.status);
			UserInterfaceManager.Active(uiList, second);
			Assert.Equal(UserInterfaceStatus.Show, first.status);
			Assert.Equal(UserInterfaceStatus.Show | UserInterfaceStatus.Active, second.status);
			// The first call moved first to the end of the list, and the second call moved second
			// back behind it, so the activated control ends up last.
			Assert.Same(second, uiList[1]);
			Assert.Same(first, uiList[0]);
		}
	}
}
