/// <summary>
/// Page numbers of the farm scene, equal to MainPageUseMainFlow.pageState and to the numbers the
/// screens pass to gotoPage.
/// </summary>
public static class PageState {

	public const int PAGE_MAIN = 1;
	// The three menus of the top bar, all on OtherPanel.
	public const int PAGE_OTHER_SYSTEM = 2;
	public const int PAGE_OTHER_RECORD = 6;
	public const int PAGE_STOCK = 12;

	public const int PAGE_ATLAS = 7;
	public const int PAGE_OTHER_SELL_RECORDDETAIL = 8;
	public const int PAGE_STOCK_DRAW = 13;
	public const int PAGE_STOCK_BUYITEM = 14;
	public const int PAGE_PURCHASE = 15;
	public const int PAGE_QRCODE_SCAN = 16;
	public const int PAGE_QRCODE_GEN = 17;
	// Breeding role list (sender / receiver / cancel) on OtherPanel.
	public const int PAGE_INCUBATE = 18;
	// A hatched duck's pop-up opens on the egg page.
	public const int PAGE_INCUBATE_GOT_DUCK = 19;
	public const int PAGE_INCUBATE_SELECT_DUCK = 20;
	public const int PAGE_OTHER_MEMBER_LIST_NOTICEDETAIL = 22;
	public const int PAGE_QRCODE_INCUBATE_SEND = 23;
	public const int PAGE_QRCODE_INCUBATE_RECEIVE = 24;

	// Detail pages left by the back button to the page they were opened from: the atlas (the
	// records menu's only page without a close button of its own) and the breeding role list
	// (the shop menu's page shown on OtherPanel).
	public const int PAGE_OTHER_RECORDDETAIL = 7;
	public const int PAGE_OTHER_STOCKDETAIL = 18;
}
